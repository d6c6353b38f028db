// Stand-in for the engine's audio: AudioClip, AudioSource and its enums, and UnityEngine.Audio.AudioMixerGroup.
// Nothing is heard; an AudioSource plays its clip for the clip's length (over pitch) in frame time.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>
	/// Sound data; here only its length.
	/// </summary>
	public sealed class AudioClip : Object
	{
		AudioClip()
		{
		}

		public int samples { get; private set; }

		public int frequency { get; private set; }

		/// <summary>
		/// Length in seconds: samples over frequency.
		/// </summary>
		public float length
		{
			get { return this.frequency > 0 ? (float)this.samples / this.frequency : 0f; }
		}

		/// <summary>
		/// Makes a clip of lengthSamples samples per channel at the frequency (samples per second).
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Custom = 2
	}

	public enum AudioSourceCurveType
	{
		CustomRolloff = 0,
		SpatialBlend = 1,
		ReverbZoneMix = 2,
		Spread = 3
	}

	public enum AudioVelocityUpdateMode
	{
		Auto = 0
	}

	/// <summary>
	/// Plays an AudioClip. Playback runs on the audio clock, which timeScale does not slow, so it advances by
	/// Time.unscaledDeltaTime times pitch each frame while the component is enabled.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		AudioClip clipValue;
		[NonSerialized] bool playing;
		[NonSerialized] bool paused;
		[NonSerialized] float position;
		[NonSerialized] float delay;
		[NonSerialized] readonly List<float> oneShots = new List<float>();
		readonly AnimationCurve[] customCurves = new AnimationCurve[4];
		float volumeValue = 1f;

		#region Properties

		/// <summary>
		/// The clip that Play plays; assigning another clip stops its playback.
		/// </summary>
		public AudioClip clip
		{
			get { return this.clipValue; }
			set
			{
				if (!ReferenceEquals(value, this.clipValue))
				{
					this.playing = false;
					this.paused = false;
					this.position = 0f;
					this.delay = 0f;
				}
				this.clipValue = value;
			}
		}

		/// <summary>
		/// Volume, clamped to 0..1.
		/// </summary>
		public float volume
		{
			get { return this.volumeValue; }
			set { this.volumeValue = Mathf.Clamp01(value); }
		}

		public float pitch { get; set; } = 1f;

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool playOnAwake { get; set; } = true;

		public int priority { get; set; } = 128;

		public float panStereo { get; set; }

		public float spatialBlend { get; set; }

		public float reverbZoneMix { get; set; } = 1f;

		public float spread { get; set; }

		public float dopplerLevel { get; set; } = 1f;

		public float minDistance { get; set; } = 1f;

		public float maxDistance { get; set; } = 500f;

		public AudioRolloffMode rolloffMode { get; set; }

		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

		public bool bypassEffects { get; set; }

		public bool bypassListenerEffects { get; set; }

		public bool bypassReverbZones { get; set; }

		public bool ignoreListenerPause { get; set; }

		public bool ignoreListenerVolume { get; set; }

		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		/// <summary>
		/// True while the clip plays (including a PlayDelayed delay) or a one-shot sounds; false when paused.
		/// </summary>
		public bool isPlaying
		{
			get { return !this.paused && (this.playing || this.oneShots.Count > 0); }
		}

		/// <summary>
		/// Playback position in seconds, within the clip's length.
		/// </summary>
		public float time
		{
			get { return this.position; }
			set { this.position = this.clipValue ? Mathf.Clamp(value, 0f, this.clipValue.length) : 0f; }
		}

		/// <summary>
		/// Playback position in samples.
		/// </summary>
		public int timeSamples
		{
			get { return this.clipValue ? (int)Math.Round(this.position * this.clipValue.frequency) : 0; }
			set { this.time = this.clipValue && this.clipValue.frequency > 0 ? (float)value / this.clipValue.frequency : 0f; }
		}

		#endregion

		#region Playback

		/// <summary>
		/// Plays the clip from the current position; resumes if paused, restarts if already playing.
		/// </summary>
		public void Play()
		{
			this.PlayDelayed(0f);
		}

		/// <summary>
		/// Plays the clip after the delay in seconds; isPlaying is true during the delay.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			if (!this.clipValue)
			{
				return;
			}
			if (this.paused)
			{
				this.paused = false;
				return;
			}
			if (this.playing)
			{
				this.position = 0f;
			}
			this.playing = true;
			this.delay = Mathf.Max(0f, delay);
		}

		/// <summary>
		/// Plays the clip once more alongside the current playback, without changing clip or position.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip)
			{
				this.oneShots.Add(clip.length);
			}
		}

		public void Pause()
		{
			if (this.isPlaying)
			{
				this.paused = true;
			}
		}

		/// <summary>
		/// Stops playback and one-shots and sets the position back to the start.
		/// </summary>
		public void Stop()
		{
			this.playing = false;
			this.paused = false;
			this.position = 0f;
			this.delay = 0f;
			this.oneShots.Clear();
		}

		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve)
		{
			this.customCurves[(int)type] = curve;
		}

		#endregion

		#region Messages

		private void OnEnable()
		{
			if (this.playOnAwake && this.clipValue)
			{
				this.Play();
			}
		}

		private void OnDisable()
		{
			this.Stop();
		}

		private void Update()
		{
			if (this.paused)
			{
				return;
			}
			float step = Time.unscaledDeltaTime * Math.Abs(this.pitch);
			for (int i = this.oneShots.Count - 1; i >= 0; i--)
			{
				this.oneShots[i] -= step;
				if (this.oneShots[i] <= 0f)
				{
					this.oneShots.RemoveAt(i);
				}
			}
			if (!this.playing)
			{
				return;
			}
			float elapsed = Time.unscaledDeltaTime;
			if (this.delay > 0f)
			{
				this.delay -= elapsed;
				if (this.delay > 0f)
				{
					return;
				}
				elapsed = -this.delay;
				this.delay = 0f;
			}
			float length = this.clipValue ? this.clipValue.length : 0f;
			this.position += elapsed * Math.Abs(this.pitch);
			if (this.position >= length)
			{
				if (this.loop && length > 0f)
				{
					this.position %= length;
				}
				else
				{
					this.playing = false;
					this.position = 0f;
				}
			}
		}

		#endregion
	}
}

namespace UnityEngine.Audio
{
	/// <summary>
	/// A group of an audio mixer that sources route their output to.
	/// </summary>
	public class AudioMixerGroup : Object
	{
	}
}
