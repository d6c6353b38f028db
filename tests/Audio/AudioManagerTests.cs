/*
 * Tests the audio manager through its static calls (Play, CrossFadeMusic, StopCategory, SetVolume,
 * Mute) and checks each played component's AudioSource. Each test builds its sound with Sound and
 * writes the sound's non-public settings through Set. It then calls Run before asserting, so each
 * expected value follows from the clip lengths and fade times the test picks. Clips are made at
 * 1000 samples per second, so a clip's sample count equals its length in milliseconds.
 */
using System.Reflection;
using elbeRo.Audio;
using UnityEngine;
using Xunit;

namespace Tests.Audio
{
	public class AudioManagerTests : EngineTest
	{
		/// <summary>An AudioObject in the category, of clips (name, seconds, fade in/out seconds).</summary>
		static AudioObject Sound(LoopType loop, string category, params (string name, float seconds, float fade)[] clips)
		{
			var audioObject = AudioObject.CreateInstance("sound", 1f, loop, null, category);
			var entries = new AudioObjectClip[clips.Length];
			for (int i = 0; i < clips.Length; i++)
			{
				// A 0.5-second clip becomes 500 samples on one channel at 1000 Hz; the single fade
				// value is used for both fade in and fade out.
				entries[i] = new AudioObjectClip { clip = AudioClip.Create(clips[i].name, (int)(clips[i].seconds * 1000), 1, 1000, false),
					fadeIn = clips[i].fade, fadeOut = clips[i].fade };
			}
			Set(audioObject, "audioClips", entries);
			return audioObject;
		}

		/// <summary>
		/// Finds the field on the runtime type as a non-public instance field; a wrong name makes
		/// GetField return null, and SetValue then throws.
		/// </summary>
		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
		}

		static AudioSource Source(AudioObjectComponent c) { return c.GetComponent<AudioSource>(); }

		[Fact]
		public void PlayByIdPlaysPooledSoundWithinLimitAndReturnsItWhenDone()
		{
			var sound = Sound(LoopType.None, "Sfx", ("click", 0.5f, 0f));
			sound.name = "Click";
			// With one playback allowed, a second Play of the same id is expected to return null
			// while the first still plays.
			Set(sound, "maxSimultaneousPlaybacks", 1);
			Set(AudioManager.Instance.GetCategory("Sfx"), "audioObjects", new[] { sound });

			var played = AudioManager.Play("Click");
			Run(0.2f);
			Assert.True(played.IsPlaying);
			Assert.True(Source(played).isPlaying);
			Assert.Equal("click", Source(played).clip.name);
			Assert.Null(AudioManager.Play("Click"));
			Assert.Null(AudioManager.Play("Unknown"));

			// By 0.7 seconds the 0.5-second clip is over, so the component should be inactive and
			// cleared, and the next Play should hand it out again.
			Run(0.5f);
			Assert.False(played.gameObject.activeSelf);
			Assert.Null(played.CurrentAudioObject);
			Assert.Same(played, AudioManager.Play("Click"));
		}

		[Fact]
		public void StoppedSoundFreesItsPlaybackSlot()
		{
			var sound = Sound(LoopType.Clip, "Sfx", ("loop", 1f, 0f));
			Set(sound, "maxSimultaneousPlaybacks", 2);
			var first = AudioManager.Play(sound);
			Assert.NotNull(AudioManager.Play(sound));
			Assert.Null(AudioManager.Play(sound));

			// Stop reports true only for the call that stops a playing sound, so the repeated call
			// returns false.
			Assert.True(first.Stop(true));
			Assert.False(first.Stop(true));
			Assert.False(Source(first).isPlaying);
			Assert.NotNull(AudioManager.Play(sound));
			Assert.Null(AudioManager.Play(sound));
		}

		[Theory]
		[InlineData(LoopType.None, "a", null, null)]
		[InlineData(LoopType.Clip, "a", "a", "a")]
		[InlineData(LoopType.Sequence, "a", "b", "a")]
		[InlineData(LoopType.SequenceOnce, "a", "b", null)]
		[InlineData(LoopType.SequenceLoopLast, "a", "b", "b")]
		public void LoopTypePlaysClipsInItsOrder(LoopType loop, string at0, string at1, string at2)
		{
			var played = AudioManager.Play(Sound(loop, "Sfx", ("a", 0.5f, 0f), ("b", 0.5f, 0f)));
			var heard = new string[3];
			for (int i = 0; i < 3; i++)
			{
				// Samples at 0.25, 0.75 and 1.25 seconds fall in the first, second and third
				// 0.5-second slot; null means nothing is heard, as after a sound that does not
				// loop.
				Run(i == 0 ? 0.25f : 0.5f);
				heard[i] = played.IsPlaying && Source(played).isPlaying ? Source(played).clip.name : null;
			}
			Assert.Equal(new[] { at0, at1, at2 }, heard);
		}

		[Theory]
		[InlineData(PickType.Random)]
		[InlineData(PickType.Sequence)]
		public void PickTypeChoosesTheClip(PickType pick)
		{
			var sound = Sound(LoopType.None, "Sfx", ("a", 0.1f, 0f), ("b", 0.1f, 0f));
			Set(sound, "pickClipType", pick);
			// With clip a at zero probability, Random always picks b, while Sequence ignores
			// probability and alternates a, b, a; the 0.2-second runs let each 0.1-second clip end
			// before the next Play.
			sound.Clips[0].probability = 0f;
			var heard = "";
			for (int i = 0; i < 3; i++)
			{
				heard += Source(AudioManager.Play(sound)).clip.name;
				Run(0.2f);
			}
			// The pooled component is reused for a sound of fewer clips.
			var single = Sound(LoopType.None, "Sfx", ("c", 0.1f, 0f));
			Set(single, "pickClipType", pick);
			heard += Source(AudioManager.Play(single)).clip.name;
			Assert.Equal(pick == PickType.Random ? "bbbc" : "abac", heard);
		}

		[Fact]
		public void ARandomStartOffsetIsWhereTheClipStarts()
		{
			var sound = Sound(LoopType.None, "Sfx", ("voice", 2f, 0f));
			// A fixed range of 0.5 to 0.5 starts the clip at 0.5, so after 0.1 seconds the
			// position should be about 0.6.
			Set(sound, "randomStartSample", new MinMaxFloat(0.5f, 0.5f));
			var played = AudioManager.Play(sound);
			Run(0.1f);
			Assert.InRange(Source(played).time, 0.55f, 0.65f);
		}

		[Fact]
		public void FadesInAndStopCategoryFadesOut()
		{
			var played = AudioManager.Play(Sound(LoopType.Clip, "Sfx", ("hum", 2f, 0.5f)));
			Run(0.1f);
			// A linear 0.5-second fade would be near 0.2 after 0.1 seconds; the wide range allows
			// other curves, and by 0.7 seconds the volume is full.
			Assert.InRange(Source(played).volume, 0.05f, 0.4f);
			Run(0.6f);
			Assert.Equal(1f, Source(played).volume, 3);

			AudioManager.StopCategory("Sfx");
			// Halfway through the 0.5-second fade out, the sound still plays at about half volume;
			// at 0.65 seconds the fade is over and the component is released.
			Run(0.25f);
			Assert.True(Source(played).isPlaying);
			Assert.InRange(Source(played).volume, 0.3f, 0.7f);
			Run(0.4f);
			Assert.False(Source(played).isPlaying);
			Assert.False(played.gameObject.activeSelf);
		}

		[Fact]
		public void CrossFadeMusicFadesTheOldTrackOutUnderTheNew()
		{
			var old = AudioManager.CrossFadeMusic(Sound(LoopType.Clip, "Music", ("old", 1f, 0.4f)));
			Run(0.5f);
			// The old track fades out over its 0.4-second fade while the new one starts: after 0.2
			// seconds it is still audible, and after 0.5 its component is inactive.
			var next = AudioManager.CrossFadeMusic(Sound(LoopType.Clip, "Music", ("new", 1f, 0f)));
			Run(0.2f);
			Assert.NotSame(old, next);
			Assert.Equal("new", Source(next).clip.name);
			Assert.True(Source(next).isPlaying);
			Assert.True(Source(old).isPlaying);
			Assert.InRange(Source(old).volume, 0.2f, 0.8f);
			Run(0.3f);
			Assert.False(old.gameObject.activeSelf);
			Assert.True(Source(next).isPlaying);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void PausedSoundHoldsItsPositionAndContinues(bool applicationPause)
		{
			var played = AudioManager.Play(Sound(LoopType.None, "Sfx", ("voice", 1f, 0f)));
			Run(0.5f);
			float position = Source(played).time;
			if (applicationPause) Host.Pause(true); else played.Pause();
			// Both pause paths must hold the position through 2 seconds; 0.2 seconds after
			// continuing, the time has moved by about 0.2, and 0.5 seconds later the 1-second clip
			// is over.
			Run(2f);
			Assert.False(played.IsPlaying);
			Assert.False(Source(played).isPlaying);

			if (applicationPause) Host.Pause(false); else played.Continue();
			Run(0.2f);
			Assert.True(Source(played).isPlaying);
			Assert.InRange(Source(played).time, position + 0.1f, position + 0.3f);
			Run(0.5f);
			Assert.False(played.gameObject.activeSelf);
		}

		[Fact]
		public void DuckingLowersAndRestoresTheCategory()
		{
			var played = AudioManager.Play(Sound(LoopType.Clip, "Sfx", ("hum", 1f, 0f)));
			AudioManager.Instance.DuckCategory("Sfx", 0.5f);
			Assert.Equal(0.5f, Source(played).volume, 3);

			// The duck curve goes from 0.5 to 0.2 over 0.2 seconds and the restore curve from 0.2
			// to 1; with the last argument 0.5, the volume is still 0.2 after 0.5 seconds and back
			// to 1 after 1.1.
			AudioManager.Instance.DuckCategory("Sfx",
				new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(0.2f, 0.2f)), new AnimationCurve(new Keyframe(0f, 0.2f), new Keyframe(0.2f, 1f)), 0.5f);
			Run(0.5f);
			Assert.Equal(0.2f, Source(played).volume, 2);
			Run(0.6f);
			Assert.Equal(1f, Source(played).volume, 2);
		}

		[Fact]
		public void CategoryVolumeAndMuteFollowPlayingAndReusedSoundsAndAreSaved()
		{
			var sound = Sound(LoopType.None, "Sfx", ("beep", 0.2f, 0f));
			var played = AudioManager.Play(sound);
			AudioManager.SetVolume("Sfx", 0.4f);
			AudioManager.Mute("Sfx", true);
			Assert.Equal(0.4f, Source(played).volume, 3);
			Assert.True(Source(played).mute);

			// After 0.3 seconds the 0.2-second beep is done, so Play reuses the same pooled
			// component, which must take the category's current mute state.
			Run(0.3f);
			var reused = AudioManager.Play(sound);
			Assert.Same(played, reused);
			Assert.True(Source(reused).mute);
			AudioManager.Mute("Sfx", false);
			AudioManager.SetVolume("Sfx", 0.7f);
			Assert.False(Source(reused).mute);
			Assert.Equal(0.7f, Source(reused).volume, 3);
			AudioManager.Mute("Music", true);

			// The test expects saved settings to survive Host.Reset, so the last volume and mute
			// set for each category read back.
			Host.Reset();
			Assert.Equal(0.7f, AudioManager.GetVolume("Sfx"), 3);
			Assert.True(AudioManager.GetIsMuted("Music"));
			Assert.False(AudioManager.GetIsMuted("Sfx"));
		}
	}
}
