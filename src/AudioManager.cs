/*
 * Keeps named volume and mute categories, plays AudioObject assets through pooled
 * AudioObjectComponent instances, and ducks categories over time. OnAwake builds the default Music
 * and Sfx categories and a hidden pooled prefab before creating its own AudioSources, whose volume
 * and mute come from those categories. Play counts running instances per AudioObject and lists
 * them per category. The component's stop, recycle and destroy callbacks undo both, so
 * StopCategory and the ducking code see only components still listed. Static members go through
 * Instance, and an older clip-based music path with its own AudioSource queue sits alongside for
 * legacy callers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

//Scripting API: http://docs.unity3d.com/ScriptReference/AudioSource.html
public class AudioManager : AutoCreatedMonoBehaviourSingleton<AudioManager>
{
    #region Events

    /// <summary>
    /// Raised by SetVolume with the changed category after its Volume is written; a name that
    /// matches no category raises nothing.
    /// </summary>
    public static event Action<AudioObjectCategory> OnVolumeChanged;
    /// <summary>
    /// Raised by Mute with the category after IsMuted changes; an unknown category name raises
    /// nothing.
    /// </summary>
    public static event Action<AudioObjectCategory> OnMuted;   

    #endregion Events
    #region Fields

    /// <summary>
    /// Names of the two categories that Initialize creates when the serialized array lacks them.
    /// AudioObject.Category maps its Music and Sfx types to these exact strings, and GetCategory
    /// compares them case-sensitively.
    /// </summary>
    public readonly static string sfxCategoryId = "Sfx";
    public readonly static string musicCategoryId = "Music";

    /// <summary>
    /// When set, the pooled AudioObject prefab stays visible and editable in the hierarchy for
    /// inspection.
    /// </summary>
    [SerializeField]
    private bool debug = false;

    /// <summary>
    /// AddCategory replaces this whole array rather than growing it, so an array read earlier will
    /// not contain later additions.
    /// </summary>
    [SerializeField]
    private AudioObjectCategory[] categories;

    /// <summary>
    /// Master volume, multiplied into one-shot playback and legacy music sources; it can be read
    /// statically through Volume.
    /// </summary>
    [SerializeField, Range(0f, 1f)]
    private float volume = 1f;

    /// <summary>
    /// Created once in Initialize and registered with GameObjectPool; every Play instantiates from
    /// it.
    /// </summary>
    private GameObject defaultPrefab = null;

    /// <summary>
    /// Per-clip count of one-shots whose playback window has not yet ended; PlayOneShotInternal
    /// uses it to cap simultaneous plays.
    /// </summary>
    private Dictionary<AudioClip, int> audioClipPlayback = new Dictionary<AudioClip, int>();
    /// <summary>
    /// A single non-looping source shared by all one-shot clips.
    /// </summary>
    private AudioSource soundSource = null;

    /// <summary>
    /// Legacy music sources. Index 0 is treated as the current one, and crossfades insert the new
    /// source at the front.
    /// </summary>
    private List<AudioSource> musicSources = new List<AudioSource>();
    /// <summary>
    /// Legacy sources released after their fade-out. GetFreeMusicSource reuses these before it adds
    /// new components.
    /// </summary>
    private Queue<AudioSource> freeMusicSources = new Queue<AudioSource>();

    /// <summary>
    /// Running instance count per AudioObject. Play increases it, the component callbacks decrease
    /// it, and Play compares it with MaxSimultaneousPlaybacks.
    /// </summary>
    private Dictionary<AudioObject, int> audioObjectPlaybackCounter = new Dictionary<AudioObject, int>();
    // This list keeps all the AudioObjectComponent that are currently playing for each category
    private Dictionary<string, List<AudioObjectComponent>> audioObjectsPerCategory = new Dictionary<string, List<AudioObjectComponent>>();

    #endregion Fields
    #region Properties

    /// <summary>
    /// Returns 1 when no instance exists, so callers that multiply by it keep their volume
    /// unchanged.
    /// </summary>
    public static float Volume 
    {
        get
        {
            if(AudioManager.Instance)
            {
                return AudioManager.Instance.volume;
            }

            return 1f;
        }
    }

    public AudioObjectCategory[] Categories
    {
        get
        {
            return this.categories;
        }
    }
        
    /// <summary>
    /// Reads the clip of the first legacy music source, the one the legacy crossfade most recently
    /// put in front.
    /// </summary>
    public static AudioClip CurrentMusic
    {
        get
        {
            if(AudioManager.Instance)
            {
                return AudioManager.Instance.musicSources.FirstOrDefault().clip;
            }

            return null;
        }
    }

    #endregion Properties
    #region Singleton

    /// <summary>
    /// Initialize must run before the sources are set up. GetVolume and GetIsMuted look the
    /// categories up, and a missing category would give volume 0 and unmuted.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        this.Initialize();

        this.soundSource = this.cachedGameObject.AddComponent<AudioSource>();
        this.soundSource.volume = AudioManager.GetVolume(sfxCategoryId);
        this.soundSource.mute = AudioManager.GetIsMuted(sfxCategoryId);
        this.soundSource.loop = false;
        this.soundSource.playOnAwake = false;

        // The first music source loops. Later legacy crossfades insert their own sources ahead of
        // it.
        this.musicSources.Insert(0, this.cachedGameObject.AddComponent<AudioSource>());
        this.musicSources[0].volume = AudioManager.GetVolume(musicCategoryId);
        this.musicSources[0].mute = AudioManager.GetIsMuted(musicCategoryId);
        this.musicSources[0].playOnAwake = false;
        this.musicSources[0].loop = true;

        SceneManager.OnStartLoadLevel += this.HandleLoadSceneEvent;
    }

    /// <summary>
    /// Adds Music and Sfx only when the serialized array lacks them, so versions set up in the
    /// inspector keep their settings.
    /// </summary>
    private void Initialize()
    {
        // Create default categories
        if(this.GetCategory(musicCategoryId) == null)
        {
            this.AddCategory(musicCategoryId);
        }

        if(this.GetCategory(sfxCategoryId) == null)
        {
            this.AddCategory(sfxCategoryId);
        }

        // Create default prefab for AudioObjects
        if(!this.defaultPrefab)
        {
            // The prefab holds only an AudioObjectComponent, which Play fetches from each pooled
            // instance.
            this.defaultPrefab = new GameObject("AudioObject");
            this.defaultPrefab.transform.parent = this.cachedTransform;

            if(!this.debug)
            { 
                this.defaultPrefab.hideFlags = HideFlags.HideInHierarchy | HideFlags.NotEditable;
            }
            
            this.defaultPrefab.AddComponent<AudioObjectComponent>();

            GameObjectPool.RegisterObject(this.defaultPrefab, 32);
        }
    }

    #endregion Singleton
    #region Category handling

    /// <summary>
    /// Linear search with a case-sensitive, ordinal match on Name. Null entries are skipped, and a
    /// null array or no match returns null. With duplicate names the earliest array entry wins.
    /// </summary>
    public AudioObjectCategory GetCategory(string name)
    {
        if(this.categories == null)
        {
            return null;
        }

        for(int i = 0, count = this.categories.Length; i < count; ++i)
        {
            AudioObjectCategory cat = this.categories[i];

            if(cat != null && cat.Name.Equals(name))
            {
                return cat;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns false and changes nothing if the name already exists. Otherwise it copies the array
    /// to a list, appends a new category and writes a fresh array, so two existing categories
    /// become a new array of three.
    /// </summary>
    public bool AddCategory(string name)
    {
        if(this.GetCategory(name) != null)
        {
            return false;
        }

        List<AudioObjectCategory> list = (this.categories != null) ? this.categories.ToList() : new List<AudioObjectCategory>();
        list.Add(new AudioObjectCategory(name));
        this.categories = list.ToArray();

        return true;
    }

    /// <summary>
    /// Scans every category's AudioObjects in array order and returns the first whose asset name
    /// equals the id. The same name in two categories resolves to the one in the earlier category,
    /// and no match gives null.
    /// </summary>
    public AudioObject GetAudioObject(string audioObjectId)
    {
        for(int i = 0, count = this.categories.Length; i < count; ++i)
        {
            AudioObjectCategory category = this.categories[i];

            // Extra checks needed in are on scene change
            if(category != null && category.AudioObjects != null)
            {
                for(int j = 0, count2 = category.AudioObjects.Length; j < count2; ++j)
                {
                    AudioObject audioObject = category.AudioObjects[j];

                    // The Unity bool check also skips assets that were destroyed while still
                    // listed.
                    if(audioObject && audioObject.Name.Equals(audioObjectId))
                    {
                        return audioObject;
                    }
                }
            }
        }
            
        return null;
    }

    #endregion Category handling
    #region Static API

    public static void Mute(string categoryName, bool mute)
    {
        AudioObjectCategory category = AudioManager.Instance.GetCategory(categoryName);
        if(category != null)
        {
            category.IsMuted = mute;

            if(AudioManager.OnMuted != null)
            {
                AudioManager.OnMuted(category);
            }
        }
    }

    /// <summary>
    /// An unknown category reports false, that is, not muted.
    /// </summary>
    public static bool GetIsMuted(string categoryName)
    {
        AudioObjectCategory category = AudioManager.Instance.GetCategory(categoryName);
        return category != null && category.IsMuted;
    }

    public static void SetVolume(string categoryName, float volume)
    {
        AudioObjectCategory category = AudioManager.Instance.GetCategory(categoryName);
        if(category != null)
        {
            category.Volume = volume;

            if(AudioManager.OnVolumeChanged != null)
            {
                AudioManager.OnVolumeChanged(category);
            }
        }
    }

    /// <summary>
    /// Unknown categories yield 0, so a mistyped name silences whatever volume is multiplied by the
    /// result.
    /// </summary>
    public static float GetVolume(string categoryName, bool final = true)
    {
        AudioObjectCategory category = AudioManager.Instance.GetCategory(categoryName);
        if(category != null)
        {
            // The final volume includes the category's inspector volume and ducking. Pass false to
            // get the raw slider value.
            return final ? category.FinalVolume : category.Volume;
        }

        return 0f;
    }


    /// <summary>
    /// Forwards only the clip's name to Play(string). That succeeds only if some category holds an
    /// AudioObject asset with exactly that name; otherwise Play returns null without a message.
    /// </summary>
    [System.Obsolete("Use AudioManager.Play(AudioSource) instead")]
    public static void PlayOneShot(AudioClip clip, float volume = 1f, float pitch = 1f, int maxSimultaneousPlaybacks = -1, float nextPlayback = -1f)
    {
        if(clip)
        {
            AudioManager.Play(clip.name);
        }
        else
        {
            Debug.LogError("Trying to play a 'null' audio clip!");
        }
    }
    /// <summary>
    /// Coroutine that counts a clip as playing for nextPlayback seconds, or for the clip length
    /// when nextPlayback is not positive, then decrements its count. A limit of 0 or less means
    /// unlimited, and a clip over the limit is dropped without a message. The played volume is
    /// master × requested × final Sfx volume, so 1 × 0.5 × 0.8 gives 0.4.
    /// </summary>
    private static IEnumerator PlayOneShotInternal(AudioClip clip, float volume = 1f, float pitch = 1f, int maxSimultaneousPlaybacks = -1, float nextPlayback = -1f)
    {
        if(AudioManager.Instance)
        {
            if(clip)
            {
                int currentPlaybacks = 0;
                // For a new clip, TryGetValue leaves currentPlaybacks at 0, which matches the
                // entry written here.
                if(!AudioManager.Instance.audioClipPlayback.TryGetValue(clip, out currentPlaybacks))
                {
                    AudioManager.Instance.audioClipPlayback[clip] = 0;
                }

                if(maxSimultaneousPlaybacks <= 0 || currentPlaybacks < maxSimultaneousPlaybacks)
                {
                    AudioManager.Instance.audioClipPlayback[clip] = currentPlaybacks + 1;

                    try
                    {
                        AudioManager.Instance.soundSource.PlayOneShot(clip, 
                            AudioManager.Instance.volume * 
                            volume * 
                            AudioManager.GetVolume(AudioManager.sfxCategoryId));
                    }
                    catch(MissingReferenceException ex)
                    {
                        print(ex.Message);
                    }

                    // The slot stays taken for this whole wait, so with a limit of 2 a third
                    // request inside the window is skipped.
                    yield return new WaitForSeconds((nextPlayback > 0f) ? nextPlayback : clip.length);

                    AudioManager.Instance.audioClipPlayback[clip] = AudioManager.Instance.audioClipPlayback[clip] - 1;
                }
            }
            else
            {
                Debug.LogWarning("Trying to play a 'null' audio clip!");
            }
        }
        else
        {
            Debug.LogError("AudioManager missing!");
        }
    }

    /// <summary>
    /// Resolves the id with GetAudioObject and returns null when it matches no asset, the same
    /// result as hitting the playback limit.
    /// </summary>
    public static AudioObjectComponent Play(string audioObjectId, Transform parent = null)
    {
        AudioObject audioObject = AudioManager.Instance.GetAudioObject(audioObjectId);
        if(audioObject)
        {
            return AudioManager.Play(audioObject, parent);
        }

        return null;
    }

    /// <summary>
    /// Registers the object's counter and category list first, even when the limit then blocks
    /// playback. With MaxSimultaneousPlaybacks 3 and three instances running, the call returns
    /// null; a limit of 0 or less never blocks. A started instance comes from the pool under the
    /// manager and is counted and listed before it plays.
    /// </summary>
    public static AudioObjectComponent Play(AudioObject audioObject, Transform parent = null)
    {
        if(audioObject)
        {
            // Get and/or increase playback counter of each AudioObject
            Dictionary<AudioObject, int> playbackCounter = AudioManager.Instance.audioObjectPlaybackCounter;
            if(!playbackCounter.ContainsKey(audioObject))
            {
                playbackCounter.Add(audioObject, 0);
            }

            // Get list of running AudioObjectComponents per category
            Dictionary<string, List<AudioObjectComponent>> audioObjectsPerCategory = AudioManager.Instance.audioObjectsPerCategory;
            if(!audioObjectsPerCategory.ContainsKey(audioObject.Category))
            {
                audioObjectsPerCategory.Add(audioObject.Category, new List<AudioObjectComponent>());
            }
                
            // Play only if limit hasn't reached
            if((playbackCounter[audioObject] < audioObject.MaxSimultaneousPlaybacks) || 
               (audioObject.MaxSimultaneousPlaybacks <= 0))
            {
                GameObject instance = GameObjectPool.Instantiate(AudioManager.Instance.defaultPrefab, AudioManager.Instance.transform);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;

                AudioObjectComponent audioObjectComponent = instance.GetComponent<AudioObjectComponent>();
                // The instance is pooled under the manager; the caller's transform, which may be
                // null, goes to the component's Parent property.
                audioObjectComponent.Parent = parent;
                playbackCounter[audioObject]++;
                AudioManager.Instance.audioObjectsPerCategory[audioObject.Category].Add(audioObjectComponent);

                // Each of the three callbacks decrements only when Remove actually finds the
                // component. Whichever of recycle, stop or destroy fires first does the
                // bookkeeping, and the later ones leave the counter alone.
                audioObjectComponent.OnRecycled += (obj) => { if(AudioManager.Instance.audioObjectsPerCategory[obj.CurrentAudioObject.Category].Remove(obj))
                                                              { if(playbackCounter.ContainsKey(obj.CurrentAudioObject)){ playbackCounter[obj.CurrentAudioObject]--; } } };

                audioObjectComponent.OnStopped += (obj) => { if(AudioManager.Instance.audioObjectsPerCategory[obj.CurrentAudioObject.Category].Remove(obj))
                                                             { if(playbackCounter.ContainsKey(obj.CurrentAudioObject)){ playbackCounter[obj.CurrentAudioObject]--;} } };

                audioObjectComponent.OnDestroyed += (obj) =>
                {
                    // Handles situation in which AudioObject is remainder in destroyed GameObjects
                    if(!CachedMonoBehaviour.IsApplicationShuttingDown && AudioManager.Instance.audioObjectsPerCategory[obj.CurrentAudioObject.Category].Remove(obj))
                    { 
                        if(playbackCounter.ContainsKey(obj.CurrentAudioObject))
                        { 
                            playbackCounter[obj.CurrentAudioObject]--;
                        } 
                    } 
                };
                    
                // The completion callback hands the instance back to GameObjectPool.
                audioObjectComponent.Play(audioObject, (obj) => 
                {
                    GameObjectPool.ReturnToPool(obj.gameObject);
                });

                return audioObjectComponent;
            }
        }

        return null;
    }

    /// <summary>
    /// Unknown category ids, and categories that never had anything played through Play, do
    /// nothing. The immediately flag is passed straight to each component's Stop.
    /// </summary>
    public static void StopCategory(string categoryId, bool immediately = false)
    {
        if(AudioManager.Instance.audioObjectsPerCategory.ContainsKey(categoryId))
        {
            List<AudioObjectComponent> objectsPerCategory = AudioManager.Instance.audioObjectsPerCategory[categoryId];
            List<AudioObjectComponent> copiedList = objectsPerCategory.ToList();

            // Since we might remove elements during iteration, iterate a copy instead.
            for(int i = 0, count = copiedList.Count; i < count; ++i)
            {
                // This will remove this instance from AudioObjectsPerCategory
                AudioObjectComponent audioObjectComponent = copiedList[i];
                audioObjectComponent.Stop(immediately);
            }
        }
    }

    #endregion Static API
    #region Event Handling

    private void HandleLoadSceneEvent(string sceneName)
    {
    }
        
    #endregion Event Handling
    #region Music

    /// <summary>
    /// Stops all Music components non-immediately, then starts the given object through Play
    /// without a parent, whatever its category. A null object only stops the music.
    /// </summary>
    public static AudioObjectComponent CrossFadeMusic(AudioObject audioObject)
    {
        AudioManager.StopCategory(AudioManager.musicCategoryId);

        if(audioObject)
        {
            return AudioManager.Play(audioObject);
        }

        return null;
    }

    #endregion Music
    #region Ducking

    /// <summary>
    /// With a positive time, the category is ducked by duckingCurve, held for time seconds, then
    /// restored by unduckingCurve. Otherwise only duckingCurve runs and unduckingCurve is not
    /// applied.
    /// </summary>
    public void DuckCategory(string categoryId, AnimationCurve duckingCurve, AnimationCurve unduckingCurve, float time)
    {
        if(time > 0f)
        {
            Coroutine.Create(this.DuckInternal(categoryId, duckingCurve, unduckingCurve, time));
        }
        else
        {
            Coroutine.Create(this.SetDucking(categoryId, duckingCurve));
        } 
    }

    public void DuckCategory(string categoryId, AnimationCurve duckingCurve)
    {
        Coroutine.Create(this.SetDucking(categoryId, duckingCurve));
    }

    /// <summary>
    /// Sets the ducking volume at once, without a coroutine.
    /// </summary>
    public void DuckCategory(string categoryId, float volume)
    {
        this.SetDucking(categoryId, volume);
    }

    /// <summary>
    /// Steps each inner enumerator by hand and yields one frame per step, so each curve advances
    /// once per frame inside this single coroutine.
    /// </summary>
    private IEnumerator DuckInternal(string categoryId, AnimationCurve duckingCurve, AnimationCurve unduckingCurve, float time)
    {
        IEnumerator enumerator = SetDucking(categoryId, duckingCurve);
        while(enumerator.MoveNext()){ yield return null; }

        yield return new WaitForSeconds(time);

        enumerator = SetDucking(categoryId, unduckingCurve);
        while(enumerator.MoveNext()){ yield return null; }
    }

    /// <summary>
    /// Runs until the accumulated frame time reaches the time of the curve's last key, writing one
    /// evaluated value per frame. A curve ending at 0.5 s runs for about 30 frames at 60 fps. The
    /// curve must have at least one key.
    /// </summary>
    private IEnumerator SetDucking(string categoryId, AnimationCurve duckingCurve)
    {
        float animationTime = 0f;
        while(animationTime < duckingCurve.keys[duckingCurve.length - 1].time)
        {
            // Time is advanced before evaluating, so the first value written is taken at one
            // frame's delta, not at 0.
            animationTime += Time.deltaTime;
            float volume = duckingCurve.Evaluate(animationTime);
            this.SetDucking(categoryId, volume);

            yield return null;
        }
    }

    /// <summary>
    /// Stores the volume on the category, then calls UpdateVolume on every listed component so
    /// sounds already playing are refreshed.
    /// </summary>
    private void SetDucking(string categoryId, float volume)
    {
        AudioObjectCategory category = this.GetCategory(categoryId);
        category.DuckingVolume = volume;

        // Set Duck Volume for all AudioObjects of category
        if(AudioManager.Instance.audioObjectsPerCategory.ContainsKey(categoryId))
        {
            List<AudioObjectComponent> objectsPerCategory = AudioManager.Instance.audioObjectsPerCategory[categoryId];

            for(int i = 0, count = objectsPerCategory.Count; i < count; ++i)
            {
                AudioObjectComponent audioObjectComponent = objectsPerCategory[i];
                audioObjectComponent.UpdateVolume();
            }
        }
    }

    #endregion Ducking
    #region Legacy API

    [System.Obsolete("Don't use it anymore")]
    public static void PlayMusic(AudioClip clip)
    {
        // Only assigns the clip to the head music source; it does not call Play.
        AudioManager.Instance.musicSources[0].clip = clip;
    }

    [System.Obsolete("Don't use it anymore")]
    public static void StopMusic()
    {
        // Stops every legacy source, including any still fading out from a crossfade.
        for(int i = 0, count = AudioManager.Instance.musicSources.Count; i < count; ++i)
        {
            AudioManager.Instance.musicSources[i].Stop();
        }
    }

    [System.Obsolete("Don't use it anymore")]
    public static void PauseMusic()
    {
        for(int i = 0, count = AudioManager.Instance.musicSources.Count; i < count; ++i)
        {
            AudioManager.Instance.musicSources[i].Pause();
        }
    }

    [System.Obsolete("Don't use it anymore")]
    public static void ContinueMusic()
    {
        for(int i = 0, count = AudioManager.Instance.musicSources.Count; i < count; ++i)
        {
            AudioManager.Instance.musicSources[i].Play();
        }
    }

    /// <summary>
    /// The fresh source becomes index 0 and fades to the old source's volume over time seconds,
    /// while the old source fades to 0 and is then freed. If the old source sits at 0.7, the new
    /// one reaches 0.7 as the old one reaches 0. onCompleted runs when the new source's fade ends.
    /// </summary>
    [System.Obsolete("Don't use it anymore")]
    public static void CrossFadeMusic(AudioClip clip, float time, Action onCompleted = null)
    {
        //Fade out the current music and free it, when finished.
        AudioSource sourceA = AudioManager.Instance.musicSources[0];
        AudioSource sourceB = AudioManager.Instance.GetFreeMusicSource();
        AudioManager.Instance.musicSources.Insert(0, sourceB);
        sourceB.clip = clip;
        sourceB.enabled = true;
        sourceB.Play();

        // Removing earlier tweens on both sources stops a previous crossfade from fighting these
        // new volume targets.
        Go.killAllTweensWithTarget(sourceA);
        Go.killAllTweensWithTarget(sourceB);

        // The old source is freed when its own fade-out ends, which a later crossfade does not
        // kill.
        Go.to(sourceA, time, new GoTweenConfig().floatProp("volume", 0f).onComplete((t) => AudioManager.Instance.FreeMusicSource(sourceA)));
        // sourceA.volume is read here, after its tweens were killed, so the target is whatever
        // level it had reached.
        Go.to(sourceB, time, new GoTweenConfig().floatProp("volume", sourceA.volume).onComplete((t) =>
        {
                    if(onCompleted != null)
                    {
                        onCompleted();
                    }
                }));
    }

    [System.Obsolete("Don't use it anymore")]
    private AudioSource GetFreeMusicSource()
    {
        // Takes a queued source when one is available, or else adds a new AudioSource to the
        // manager. Either way the source is reset to master × Music volume, the Music mute state,
        // looping, disabled and clipless, so the caller must assign a clip and enable it.
        AudioSource source = null;
        if(this.freeMusicSources.Count > 0)
        {
            source = this.freeMusicSources.Dequeue();
        }
        else
        {
            source = this.cachedGameObject.AddComponent<AudioSource>();
        }

        source.volume = (AudioManager.Instance.volume * AudioManager.GetVolume(AudioManager.musicCategoryId));
        source.mute = AudioManager.GetIsMuted(AudioManager.musicCategoryId);
        source.playOnAwake = false;
        source.loop = true;
        source.enabled = false;
        source.clip = null;

        return source;
    }

    [System.Obsolete("Don't use it anymore")]
    private void FreeMusicSource(AudioSource source)
    {
        // Disables and clears the source, drops it from the active list, and queues it for reuse
        // by GetFreeMusicSource.
        source.enabled = false;
        source.clip = null;

        if(this.musicSources.Contains(source))
        {
            this.musicSources.Remove(source);
        }

        freeMusicSources.Enqueue(source);
    }

    #endregion Legacy API
}
