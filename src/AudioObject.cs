/*
 * Asset describing one playable sound: its candidate clips with pick and loop modes, delay,
 * interval and simultaneity limits, its category, and the AudioSource 3D and routing settings.
 * Everything is read through getters. AudioManager uses Name to find the object, Category to group
 * its running instances and MaxSimultaneousPlaybacks to cap them. The four custom curves are
 * exposed whole through GetCustomCurve and also as single values sampled at 0. CreateInstance
 * builds a one-clip object at runtime.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using elbeRo.Audio;
using elbeRo.Attributes;

public class AudioObject : ScriptableObject
{
    #region Fields

    [SerializeField]
    private float delay = 0f;

    /// <summary>
    /// Min time between two playbacks. Use 0 for max speed
    /// </summary>
    [SerializeField]
    private float playbackInterval = 0;

    /// <summary>
    /// Limits the amount of simultaneous playbacks
    /// </summary>
    [SerializeField, Tooltip("< 1: Unlimited playback allowed")]
    private int maxSimultaneousPlaybacks = 0;

    /// <summary>
    /// Per-object volume in the range 0 to 1; CreateInstance sets it for runtime objects.
    /// </summary>
    [SerializeField, Range(0f, 1f)]
    private float volume = 1f;

    [SerializeField]
    private bool stopOnSceneLoad = true;

    // Between 0 - 60 seconds
    [MinMaxRange(0f, 60f)]
    [SerializeField]
    private MinMaxFloat randomStartSample = new MinMaxFloat(0f, 0f);

    [SerializeField]
    private elbeRo.Audio.PickType pickClipType;

    [SerializeField]
    private elbeRo.Audio.LoopType loopType;

    /// <summary>
    /// Empty by default; CreateInstance replaces it with a single entry.
    /// </summary>
    [SerializeField]
    private AudioObjectClip[] audioClips = { };

    /// <summary>
    /// Selects where Category comes from; only Custom uses the category string.
    /// </summary>
    [SerializeField]
    private elbeRo.Audio.CategoryType categoryType;

    /// <summary>
    /// Used when categoryType is Custom or a value the Category switch does not list.
    /// AudioManager.Play creates a running list keyed by this string even if no category with that
    /// name is registered.
    /// </summary>
    [SerializeField]
    private string category = "Custom";

    [SerializeField]
    private AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

    [SerializeField]
    //http://docs.unity3d.com/ScriptReference/AudioSource-minDistance.html
    private float minDistance = 1f;

    [SerializeField]
    //http://docs.unity3d.com/ScriptReference/AudioSource-maxDistance.html
    private float maxDistance = 500f;

    [SerializeField]
    /// Changing the Update Mode can only be done while the audio source is not playing
    private AudioVelocityUpdateMode velocityUpdateMode = AudioVelocityUpdateMode.Auto;

    [SerializeField]
    private float dopplerLevel = 1.0f;

    [SerializeField]
    private bool bypassReverbZones = false;

    [SerializeField]
    private bool bypassEffects = false;

    [SerializeField]
    private bool bypassListenerEffects = false;

    [SerializeField]
    private bool ignoreListenerPause = false;

    [SerializeField]
    private bool ignoreListenerVolume = false;

    /// <summary>
    /// Priority of AudioSource. Set to 0 for highest priority
    /// </summary>
    [SerializeField, RangeLabel(0f, 256f, "High", "Low")]
    private int priority = 128;

    //! From 0 to 1
    [SerializeField]
    AnimationCurve rolloffCustomCurve = new AnimationCurve(new Keyframe(0f, 1f),
                                                           new Keyframe(1f, 0f));

    /// <summary>
    /// ReverbZoneMix, SpatialBlend and Spread return these curves' values at 0. With the single-key
    /// defaults those values are 1, 0 and 0 at every point.
    /// </summary>
    [SerializeField]
    private AnimationCurve reverbZoneMixCustomCurve = new AnimationCurve(new Keyframe(0f, 1f));

    [SerializeField]
    private AnimationCurve panLevelCustomCurve = new AnimationCurve(new Keyframe(0f, 0f));

    [SerializeField]
    private AnimationCurve spreadCustomCurve = new AnimationCurve(new Keyframe(0f, 0f));//Degrees

    [SerializeField]
    private AudioMixerGroup outputAudioMixerGroup;

    #endregion Fields
    #region Properties

    /// <summary>
    /// Returns the asset's Unity object name, which AudioManager.GetAudioObject matches exactly
    /// against ids.
    /// </summary>
    public string Name
    {
        get
        {
            return base.name;
        }
    }

    public float Volume
    {
        get
        {
            return this.volume;
        }
    }

    public float Delay 
    {
        get
        {
            return this.delay;
        }
    }

    public float PlaybackInterval
    { 
        get
        {
            return this.playbackInterval;
        }
    }

    /// <summary>
    /// AudioManager.Play checks this against its running count for the object.
    /// </summary>
    public int MaxSimultaneousPlaybacks 
    { 
        get
        { 
            return this.maxSimultaneousPlaybacks;
        }
    }

    public LoopType Loop
    {
        get
        {
            return this.loopType;
        }
    }

    public bool StopOnSceneLoad
    {
        get
        {
            return this.stopOnSceneLoad;
        }
    }

    public PickType PickClipType
    {
        get
        {
            return this.pickClipType;
        }
    }

    public MinMaxFloat RandomStartSample
    {
        get
        {
            return this.randomStartSample;
        }
    }

    public AudioObjectClip[] Clips
    {
        get
        {
            return this.audioClips;
        }
    }

    /// <summary>
    /// Music and Sfx map to AudioManager's fixed ids, so those objects share the default
    /// categories. Custom, and any enum value not listed, returns the string field.
    /// </summary>
    public string Category
    { 
        get
        {
            switch(this.categoryType)
            {
                case CategoryType.Custom: return this.category;
                case CategoryType.Music: return AudioManager.musicCategoryId;
                case CategoryType.Sfx: return AudioManager.sfxCategoryId;
            }

            return category;
        }
    }

    public AudioRolloffMode RolloffMode
    { 
        get
        {
            return this.rolloffMode;
        }
    }

    public float MinDistance
    {
        get
        {
            return this.minDistance;
        }
    }

    public float MaxDistance
    {
        get
        {
            return this.maxDistance;
        }
    }

    public AudioVelocityUpdateMode VelocityUpdateMode 
    { 
        get
        {
            return this.velocityUpdateMode;
        }
    }

    /// <summary>
    /// Samples the spread curve at 0 only; GetCustomCurve returns the whole curve.
    /// </summary>
    public float Spread 
    {
        get
        {
            return this.spreadCustomCurve.Evaluate(0);
        }
    }

    public float DopplerLevel
    { 
        get
        {
            return this.dopplerLevel;
        }
    }

    public bool BypassReverbZones 
    { 
        get
        {
            return this.bypassReverbZones;
        }
    }

    public bool BypassEffects 
    { 
        get
        {
            return this.bypassEffects;
        }
    }

    public bool BypassListenerEffects 
    { 
        get
        {
            return this.bypassListenerEffects;
        }
    }

    public bool IgnoreListenerPause
    {
        get
        {
            return this.ignoreListenerPause;
        }
    }

    public bool IgnoreListenerVolume
    {
        get
        {
            return this.ignoreListenerVolume;
        }
    }

    public int Priority 
    { 
        get
        {
            return this.priority;
        }
    }

    public float ReverbZoneMix
    {
        get
        {
            return this.reverbZoneMixCustomCurve.Evaluate(0);
        }
    }

    /// <summary>
    /// The pan level curve serves as the spatial blend; only its value at 0 is returned here.
    /// </summary>
    public float SpatialBlend
    {
        get
        {
            return this.panLevelCustomCurve.Evaluate(0);
        }
    }

    public AudioMixerGroup OutputAudioMixerGroup
    {
        get
        {
            return this.outputAudioMixerGroup;
        }
    }

    #endregion Properties
    #region API

    /// <summary>
    /// Maps each AudioSourceCurveType listed to its stored curve and returns null for any other
    /// value. The result is the stored curve object, so edits to it change this asset.
    /// </summary>
    public AnimationCurve GetCustomCurve( AudioSourceCurveType type )
    {
        switch(type)
        {
            case AudioSourceCurveType.CustomRolloff: return this.rolloffCustomCurve; 
            case AudioSourceCurveType.ReverbZoneMix: return this.reverbZoneMixCustomCurve; 
            case AudioSourceCurveType.SpatialBlend: return this.panLevelCustomCurve; 
            case AudioSourceCurveType.Spread: return this.spreadCustomCurve; 
        }

        return null;
    }

    /// <summary>
    /// Builds a runtime object with one clip at volume, pitch and probability 1. Only the category
    /// string is set; categoryType keeps its default enum value, so Category returns this string
    /// only if that default is Custom or unlisted. Other settings keep their field initialisers;
    /// for example maxSimultaneousPlaybacks stays 0, which AudioManager treats as unlimited.
    /// </summary>
    public static AudioObject CreateInstance(string name, float volume, LoopType loopType, AudioClip clip, string category)
    {
        // Calls the generic ScriptableObject.CreateInstance; this static overload is told apart
        // from it by its parameters.
        AudioObject audioObject = AudioObject.CreateInstance<AudioObject>();
        audioObject.name = name;
        audioObject.volume = volume;
        audioObject.loopType = loopType;
        audioObject.audioClips = new AudioObjectClip[1];
        audioObject.audioClips[0] = new AudioObjectClip();
        audioObject.audioClips[0].clip = clip;
        audioObject.audioClips[0].volume = 1f;
        audioObject.audioClips[0].pitch = 1f;
        audioObject.audioClips[0].probability = 1f;
        audioObject.category = category;

        return audioObject;
    }

    #endregion API
}
