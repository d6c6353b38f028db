/*
 * Drives one AudioSource, fetched or added in Awake, to play an AudioObject; the component is
 * meant for reuse through a pool. Play copies the object's settings onto the source, resolves its
 * category, and wraps a playback routine chosen by loop type in a Coroutine whose completion
 * reports to the caller. PlaySequence and PlayRandom step PlayClip inline; PlayClip sets clip,
 * pitch, pan and volume, starts the source, and waits while it plays. Volume combines object,
 * clip, category and manager levels with a per-clip random offset and a caller multiplier. Stop
 * fades out before halting, Pause and Continue suspend routine and source together, and
 * OnReturnedToPool clears all per-use state.
 */
using System;
using System.Collections;
using System.Linq;
using elbeRo.Audio;
using UnityEngine;
using UnityEngine.Audio;

public class AudioObjectComponent : CachedMonoBehaviour, IPausable
{
	private AudioSource cachedAudio;
	/// <summary>
	/// Non-null while a playback routine exists; cleared by its completion handler, StopInternal,
	/// Play and OnReturnedToPool.
	/// </summary>
	private Coroutine playbackCoroutine;

	/// <summary>
	/// Rerolled for each clip in PlayClip and added to FinalVolume, not multiplied, in
	/// UpdateVolume.
	/// </summary>
	private float currentRandomVolume = 1f;
	/// <summary>
	/// Set by ModifyVolume; reset to 1 on each Play and when returned to the pool.
	/// </summary>
	private float currentVolumeMultiplier = 1f;
	private AudioObjectCategory cachedCategory;

	/// <summary>
	/// Saved when the application pauses and restored on resume, because the source is stopped
	/// rather than paused across the application pause.
	/// </summary>
	private int prePauseTimeSamples;
	private bool prePausePlaying;
	private int lastSequenceIndex;
	/// <summary>
	/// Consumed and zeroed by the first PlayClip of each Play.
	/// </summary>
	private float randomStartTime;

	public Transform Parent { get; set; }
	public bool IsRunning { get; private set; }

	public bool IsPlaying
	{
		// True between clips as well, because the routine, not the source, is checked.
		get { return playbackCoroutine != null && !playbackCoroutine.IsPaused; }
	}

	public AudioObjectClip CurrentAudioClip { get; private set; }

	public AudioObject CurrentAudioObject { get; private set; }

	public bool IsPaused { get; private set; }

	public float FinalVolume
	{
		get
		{
			// Example: object 0.8, clip 0.5, category 0.5 and manager 1 give 0.2; with no current
			// object or clip the result is 1.
			return CurrentAudioObject != null && CurrentAudioClip != null ?
				CurrentAudioObject.Volume * CurrentAudioClip.volume
				* (cachedCategory == null ? 1f : cachedCategory.FinalVolume) * AudioManager.Volume
				: 1f;
		}
	}

	public float MinDistance
	{
		get
		{
			return cachedAudio.minDistance;
		}

		set
		{
			cachedAudio.minDistance = value;
		}
	}

	public float MaxDistance
	{
		get
		{
			return cachedAudio.maxDistance;
		}

		set
		{
			cachedAudio.maxDistance = value;
		}
	}

	public AudioRolloffMode RolloffMode
	{
		get
		{
			return cachedAudio.rolloffMode;
		}

		set
		{
			cachedAudio.rolloffMode = value;
		}
	}

	public int Priority
	{
		get
		{
			return cachedAudio.priority;
		}

		set
		{
			cachedAudio.priority = value;
		}
	}

	public bool BypassEffects
	{
		get
		{
			return cachedAudio.bypassEffects;
		}

		set
		{
			cachedAudio.bypassEffects = value;
		}
	}

	public bool BypassListenerEffects
	{
		get
		{
			return cachedAudio.bypassListenerEffects;
		}

		set
		{
			cachedAudio.bypassListenerEffects = value;
		}
	}

	public bool BypassReverbZones
	{
		get
		{
			return cachedAudio.bypassReverbZones;
		}

		set
		{
			cachedAudio.bypassReverbZones = value;
		}
	}

	public float DopplerLevel
	{
		get
		{
			return cachedAudio.dopplerLevel;
		}

		set
		{
			cachedAudio.dopplerLevel = value;
		}
	}

	public bool IgnoreListenerPause
	{
		get
		{
			return cachedAudio.ignoreListenerPause;
		}

		set
		{
			cachedAudio.ignoreListenerPause = value;
		}
	}

	public bool IgnoreListenerVolume
	{
		get
		{
			return cachedAudio.ignoreListenerVolume;
		}

		set
		{
			cachedAudio.ignoreListenerVolume = value;
		}
	}

	public float Spread
	{
		get
		{
			return cachedAudio.spread;
		}

		set
		{
			cachedAudio.spread = value;
		}
	}

	public AudioVelocityUpdateMode VelocityUpdateMode
	{
		get
		{
			return cachedAudio.velocityUpdateMode;
		}

		set
		{
			cachedAudio.velocityUpdateMode = value;
		}
	}

	public float Pitch
	{
		get
		{
			return cachedAudio.pitch;
		}

		set
		{
			cachedAudio.pitch = value;
		}
	}

	public AudioMixerGroup OutputAudioMixerGroup
	{
		get
		{
			return cachedAudio.outputAudioMixerGroup;
		}

		set
		{
			cachedAudio.outputAudioMixerGroup = value;
		}
	}

	public event Action<AudioObjectComponent> OnRecycled;

	public event Action<AudioObjectComponent> OnDestroyed;

	public event Action<AudioObjectComponent> OnStopped;

	protected override void Awake()
	{
		base.Awake();

		cachedAudio = GetComponent<AudioSource>();
		if (!cachedAudio)
		{
			cachedAudio = cachedGameObject.AddComponent<AudioSource>();
		}

		// These stay subscribed while the instance waits in the pool and are unsubscribed on
		// destroy. The handlers ignore them while no AudioObject is playing.
		AudioManager.OnMuted += OnMuted;
		AudioManager.OnVolumeChanged += OnVolumeChanged;
	}

	private void OnDestroy()
	{
		// During shutdown neither the event nor the unsubscription runs.
		if (!IsApplicationShuttingDown)
		{
			if (OnDestroyed != null)
			{
				OnDestroyed(this);
			}

			AudioManager.OnMuted -= OnMuted;
			AudioManager.OnVolumeChanged -= OnVolumeChanged;
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (cachedAudio)
		{
			if (pause)
			{
				// Read before Pause sets IsPaused, so it records whether playback was active when
				// the application paused.
				prePausePlaying = IsPlaying;
				if (prePausePlaying)
				{
					// The sample position is kept before Stop, which resets playback, and written
					// back on resume before Continue starts the source again.
					prePauseTimeSamples = cachedAudio.timeSamples;
					cachedAudio.Stop();
					Pause();
				}
			}
			else
			{
				if (prePausePlaying)
				{
					cachedAudio.timeSamples = prePauseTimeSamples;
					Continue();
				}
			}
		}
	}

	/// <summary>
	/// Follows Parent's position and rotation each frame; with no Parent the object keeps its own
	/// transform.
	/// </summary>
	void Update()
	{
		if (Parent)
		{
			cachedTransform.position = Parent.position;
			cachedTransform.rotation = Parent.rotation;
		}
	}

	void OnMuted(AudioObjectCategory category)
	{
		// Only the category of the object now playing matters; events for other categories and for
		// an idle pooled instance are ignored.
		if (CurrentAudioObject && category == cachedCategory)
		{
			if (cachedAudio)
			{
				cachedAudio.mute = category.IsMuted;
			}
		}
	}

	void OnVolumeChanged(AudioObjectCategory category)
	{
		if (CurrentAudioObject && category == cachedCategory)
		{
			UpdateVolume();
		}
	}

	public void Play(AudioObject audioObject, Action<AudioObjectComponent> onCompleted)
	{
		// Killing the previous routine first leaves one routine driving the source.
		if (playbackCoroutine != null)
		{
			playbackCoroutine.KillCoroutine();
			playbackCoroutine = null;
		}

		CurrentAudioObject = audioObject;
		currentVolumeMultiplier = 1f;

		// May be null; then the source is unmuted and FinalVolume counts the category as 1.
		cachedCategory = AudioManager.Instance.GetCategory(CurrentAudioObject.Category);

		cachedAudio.enabled = true;
		// PlayClip sets loop again for each clip it plays, overriding this value.
		cachedAudio.loop = CurrentAudioObject.Loop == LoopType.Clip;
		cachedAudio.mute = cachedCategory != null && cachedCategory.IsMuted;
		cachedAudio.minDistance = CurrentAudioObject.MinDistance;
		cachedAudio.maxDistance = CurrentAudioObject.MaxDistance;
		cachedAudio.rolloffMode = CurrentAudioObject.RolloffMode;
		cachedAudio.priority = CurrentAudioObject.Priority;
		cachedAudio.bypassEffects = CurrentAudioObject.BypassEffects;
		cachedAudio.bypassListenerEffects = CurrentAudioObject.BypassListenerEffects;
		cachedAudio.bypassReverbZones = CurrentAudioObject.BypassReverbZones;
		cachedAudio.dopplerLevel = CurrentAudioObject.DopplerLevel;
		cachedAudio.ignoreListenerPause = CurrentAudioObject.IgnoreListenerPause;
		cachedAudio.ignoreListenerVolume = CurrentAudioObject.IgnoreListenerVolume;
		cachedAudio.spread = CurrentAudioObject.Spread;
		cachedAudio.velocityUpdateMode = CurrentAudioObject.VelocityUpdateMode;
		// This random start offset is taken by the first clip PlayClip plays; later clips start at 0.
		randomStartTime = CurrentAudioObject.RandomStartSample.RandomRange();
		cachedAudio.spatialBlend = CurrentAudioObject.SpatialBlend;
		cachedAudio.reverbZoneMix = CurrentAudioObject.ReverbZoneMix;
		cachedAudio.outputAudioMixerGroup = CurrentAudioObject.OutputAudioMixerGroup;

		// The custom rolloff curve is applied only in Custom mode; RolloffMode reads back the
		// value set just above.
		if (RolloffMode == AudioRolloffMode.Custom)
		{
			cachedAudio.SetCustomCurve(AudioSourceCurveType.CustomRolloff, CurrentAudioObject.GetCustomCurve(AudioSourceCurveType.CustomRolloff));
		}

		cachedAudio.SetCustomCurve(AudioSourceCurveType.ReverbZoneMix, CurrentAudioObject.GetCustomCurve(AudioSourceCurveType.ReverbZoneMix));
		cachedAudio.SetCustomCurve(AudioSourceCurveType.SpatialBlend, CurrentAudioObject.GetCustomCurve(AudioSourceCurveType.SpatialBlend));
		cachedAudio.SetCustomCurve(AudioSourceCurveType.Spread, CurrentAudioObject.GetCustomCurve(AudioSourceCurveType.Spread));

		IsRunning = true;

		switch (CurrentAudioObject.Loop)
		{
			// play one of the clips once
			case LoopType.None:
				var clip = GetRandomClip(audioObject);
				playbackCoroutine = Coroutine.Create(PlayClip(clip));
				break;

			// With picking disabled, the first clip plays with loop on, so the wait in PlayClip
			// lasts until stopped; otherwise PlayRandom picks a new clip after each one ends.
			case LoopType.Clip:
				if (CurrentAudioObject.PickClipType == PickType.Disabled)
				{
					var first = audioObject.Clips.FirstOrDefault();
					playbackCoroutine = Coroutine.Create(PlayClip(first, true));
				}
				else
				{
					playbackCoroutine = Coroutine.Create(PlayRandom());
				}
				break;

			// play clips in sequence using random order
			case LoopType.SequenceRandomOrder:
				playbackCoroutine = Coroutine.Create(PlaySequence(audioObject, false, true));
				break;

			// play clips in sequence using the original order
			case LoopType.Sequence:
				playbackCoroutine = Coroutine.Create(PlaySequence(audioObject));
				break;

			// play clips in sequence using and original ordering, but loop the last clip
			case LoopType.SequenceLoopLast:
				playbackCoroutine = Coroutine.Create(PlaySequence(audioObject, true));
				break;

			// Passes loopSequence false, so the clips play once in order and the routine ends.
			case LoopType.SequenceOnce:
				playbackCoroutine = Coroutine.Create(PlaySequence(audioObject, false, false, false));
			break;
		}

		// A loop type with no case leaves no routine, so onCompleted is not called and IsRunning
		// stays true.
		if (playbackCoroutine != null)
		{
			// The wasKilled flag is not inspected; whenever the job reports completion the field
			// is cleared and the caller notified.
			playbackCoroutine.OnJobComplete += wasKilled =>
			{
				playbackCoroutine = null;
				if (onCompleted != null)
				{
					onCompleted(this);
				}
			};
			playbackCoroutine.Start();
		}
	}

	public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve)
	{
		cachedAudio.SetCustomCurve(type, curve);
	}

	/// <summary>
	/// Picks the clip for one-shot and random-loop playback; every path that does not return inside
	/// the switch falls through to a uniform pick.
	/// </summary>
	AudioObjectClip GetRandomClip(AudioObject audioObject)
	{
		int numClips = audioObject.Clips.Length;

		switch (audioObject.PickClipType)
		{
			case PickType.Disabled:
				return audioObject.Clips.FirstOrDefault();

			case PickType.Random:
				// Weights are summed against a value in [0, 1]: with weights 0.3 and 0.5, 0.6
				// picks the second clip, while 0.9 passes the total of 0.8 and falls through to a
				// uniform pick.
				var rnd = UnityEngine.Random.value;
				var probability = 0f;
				for(int i = 0; i < numClips; i++)
				{
					probability += audioObject.Clips[i].probability;
					if (rnd < probability) return audioObject.Clips[i];
				}
			break;

			case PickType.Sequence:
				if (numClips > 0)
				{
					// The index persists across Play calls on this pooled component, so the
					// sequence resumes where the last use left off, bounded by this object's clips.
					var clip = audioObject.Clips[lastSequenceIndex % numClips];
					// Wrapping keeps the index in range: with 3 clips, index 2 plays the third
					// clip and then becomes 3 % 3 = 0.
					lastSequenceIndex++;
					lastSequenceIndex %= numClips;
					return clip;
				}
				break;

			case PickType.RandomNotTwice:
			case PickType.LoopStartingWithFirst:
				Debug.LogWarning("The audio clip pick type is not implemented yet: " + audioObject.PickClipType);
			break;
		}

		// Also reached by the unimplemented pick types after their warning and by the sequence
		// pick with no clips.
		return audioObject.Clips[UnityEngine.Random.Range(0, audioObject.Clips.Length)];
	}

	int GetRandomClipIndex(AudioObject audioObject)
	{
		int numClips = audioObject.Clips.Length;

		var rnd = UnityEngine.Random.value;
		var probability = 0f;
		var totalprobability = 0f;
		for (int i = 0; i < numClips; i++)
		{
			totalprobability += audioObject.Clips[i].probability;
		}
		for (int i = 0; i < numClips; i++)
		{
			// The weights are normalized by their total, so weights 0.2 and 0.2 pick each clip
			// half the time.
			probability += audioObject.Clips[i].probability / totalprobability;
			if (rnd < probability) return i;
		}
		// Reached only if the running sum stays at or below the random value, for example through
		// rounding.
		return 0;
	}

	/// <summary>
	/// Each clip's enumerator is stepped inline, so pausing or killing this one routine covers the
	/// clip now playing. Only a clip at index 0 fades in.
	/// </summary>
	IEnumerator PlaySequence(AudioObject audioObject, bool loopLast = false, bool random = false, bool loopSequence = true)
	{
		var clips = audioObject.Clips;
		var numClips = clips.Length;

		if (clips.Length > 0)
		{
			// A weighted random starting clip when PickClipType is Random, otherwise the first
			// clip.
			var i = audioObject.PickClipType == PickType.Random ? GetRandomClipIndex(audioObject) : 0;
			while (true)
			{
				var play = PlayClip(clips[i], false, i == 0);
				while (play.MoveNext())
				{
					yield return null;
				}

				// A random step of 0 to n-1 can repeat the same clip; with 4 clips, i = 1 plus 3
				// gives 4, which wraps to 0.
				i += random ? UnityEngine.Random.Range(0, clips.Length) : 1;
				// Breaks once the second-to-last clip has played: with 3 clips, 0 and 1 play, i
				// reaches 2, and the last clip loops below. With a single clip, it plays once and
				// then loops.
				if (loopLast && i >= numClips - 1)
				{
					break;
				}

				// Checked before wrapping, so the sequence ends after its last clip instead of
				// restarting.
				if (!loopSequence && i >= numClips)
				{
					break;
				}

				i %= numClips;
			}

			// After the break i is at least numClips - 1, so the looped last clip fades in only
			// when there is a single clip.
			if (loopLast)
			{
				var play = PlayClip(clips[numClips - 1], true, i == 0);
				while (play.MoveNext())
				{
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Never ends by itself; playback stops only when the routine is killed. Only the first clip
	/// fades in.
	/// </summary>
	IEnumerator PlayRandom()
	{
		int repeatCount = 0;

		while (true)
		{
			var randomClip = GetRandomClip(CurrentAudioObject);
			var play = PlayClip(randomClip, false, repeatCount == 0);
			while (play.MoveNext())
			{
				yield return null;
			}

			repeatCount++;
		}
	}

	/// <summary>
	/// Example: clip delay 0.5, object delay 1 and random delay 0.2 give 1.7 seconds.
	/// </summary>
	float GetDelay(AudioObjectClip clip)
	{
		return clip.delay + (CurrentAudioObject ? CurrentAudioObject.Delay : 0f) + clip.randomDelay.RandomRange();
	}

	float GetPitch(AudioObjectClip clip)
	{
		return clip.pitch + clip.randomPitch.RandomRange();
	}

	IEnumerator PlayClip(AudioObjectClip clip, bool loop = false, bool fadeIn = true)
	{
		CurrentAudioClip = clip;
		cachedAudio.clip = CurrentAudioClip.clip;
		// Applies the random start offset from Play to the first clip only, then clears it so
		// later clips start at 0.
		cachedAudio.time = randomStartTime;
		randomStartTime = 0f;
		cachedAudio.pitch = GetPitch(CurrentAudioClip);
		cachedAudio.panStereo = CurrentAudioClip.pan;
		cachedAudio.loop = loop;

		currentRandomVolume = CurrentAudioClip.randomVolume.RandomRange();
		// Volume is set before playback starts so FadeIn tweens back up to this level.
		UpdateVolume();

		var delay = GetDelay(clip);

		if (delay > 0f)
		{
			cachedAudio.PlayDelayed(delay);
		}
		else
		{
			cachedAudio.Play();
		}

		if (fadeIn)
		{
			FadeIn(delay);
		}

		// The routine ends the clip once the source stops, which is why Pause suspends the routine
		// together with the source.
		while (cachedAudio.isPlaying)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Drops the source to silence and tweens it back to its current volume over the shorter of the
	/// clip length and the fade time, starting after the playback delay; a 2 s clip with fadeIn 5
	/// fades for 2 s.
	/// </summary>
	public void FadeIn(float delay = 0f)
	{
		if (CurrentAudioClip != null && CurrentAudioClip.fadeIn > 0f)
		{
			Go.killAllTweensWithTarget(cachedAudio);

			var original = cachedAudio.volume;
			cachedAudio.volume = 0f;

			Go.to(cachedAudio, Mathf.Min(cachedAudio.clip.length, CurrentAudioClip.fadeIn),
				new GoTweenConfig().floatProp("volume", original, false).setDelay(delay));
		}
	}

	/// <summary>
	/// With no fade-out time the callback runs at once; otherwise after the source reaches 0. The
	/// volume stays at 0 until the next UpdateVolume, such as the one in PlayClip.
	/// </summary>
	public void FadeOut(Action onCompleted = null)
	{
		if (CurrentAudioClip != null && CurrentAudioClip.fadeOut > 0f)
		{
			Go.killAllTweensWithTarget(cachedAudio);
			Go.to(cachedAudio, Mathf.Min(cachedAudio.clip.length, CurrentAudioClip.fadeOut),
				new GoTweenConfig().floatProp("volume", 0f, false).onComplete(t =>
				{
					if (onCompleted != null)
					{
						onCompleted();
					}
				}));
		}
		else
		{
			if (onCompleted != null)
			{
				onCompleted();
			}
		}
	}

	public void UpdateVolume()
	{
		if (cachedAudio)
		{
			// Example: FinalVolume 0.4, random volume 0.1 and multiplier 0.5 give (0.4 + 0.1) *
			// 0.5 = 0.25, clamped to [0, 1].
			cachedAudio.volume = Mathf.Clamp01((FinalVolume + currentRandomVolume) * currentVolumeMultiplier);
		}
	}

	public void ModifyVolume(float multiplier)
	{
		currentVolumeMultiplier = multiplier;

		UpdateVolume();
	}

	/// <summary>
	/// Returns true only when this call starts stopping. IsRunning is cleared before the shutdown
	/// check, so later calls return false. OnStopped fires before any fade, and onCompleted after
	/// the source and routine have stopped.
	/// </summary>
	public bool Stop(bool immediately = false, Action onCompleted = null)
	{
		if (!IsRunning)
		{
			return false;
		}
		IsRunning = false;

		if (IsApplicationShuttingDown)
		{
			return false;
		}

		if (OnStopped != null)
		{
			OnStopped(this);
		}

		if (immediately)
		{
			StopInternal();

			if (onCompleted != null)
			{
				onCompleted();
			}
		}
		else
		{
			FadeOut(() =>
			{
				StopInternal();

				if (onCompleted != null)
				{
					onCompleted();
				}
			});
		}

		return true;
	}

	void StopInternal()
	{
		cachedAudio.Stop();

		if (playbackCoroutine != null)
		{
			playbackCoroutine.KillCoroutine();
			playbackCoroutine = null;
		}
	}

	/// <summary>
	/// Returns true only when the state changes, so repeated calls do nothing.
	/// </summary>
	public bool Pause()
	{
		if (!IsPaused)
		{
			if (playbackCoroutine != null)
			{
				playbackCoroutine.Pause();
			}

			cachedAudio.Pause();
			IsPaused = true;
			return true;
		}

		return false;
	}

	public bool Continue()
	{
		if (IsPaused)
		{
			if (playbackCoroutine != null)
			{
				playbackCoroutine.Continue();
			}

			cachedAudio.Play();
			IsPaused = false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Stops immediately without a fade; the GameObject itself is not destroyed.
	/// </summary>
	public void Destroy()
	{
		Stop(true);
	}

	/// <summary>
	/// Resets all per-use state so the next Play starts fresh. OnRecycled fires once and is then
	/// cleared with OnDestroyed, so listeners from one use do not carry over to the next.
	/// </summary>
	void OnReturnedToPool()
	{
		IsRunning = false;

		if (playbackCoroutine != null)
		{
			playbackCoroutine.KillCoroutine();
			playbackCoroutine = null;
		}

		Parent = null;

		if (OnRecycled != null)
		{
			OnRecycled(this);
			OnRecycled = null;
		}

		OnDestroyed = null;

		cachedAudio.Stop();
		cachedAudio.clip = null;
		cachedAudio.time = 0f;
		cachedCategory = null;

		CurrentAudioClip = null;
		CurrentAudioObject = null;
		IsPaused = false;

		currentVolumeMultiplier = 1f;
		prePausePlaying = false;

		// Kills any fade still running so it stops changing the volume of the reused source.
		Go.killAllTweensWithTarget(cachedAudio);
	}
}
