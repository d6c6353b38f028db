/*
 * Tests the PlayerPrefsManager wrapper over PlayerPrefs. Values written with a secret read back
 * only with that secret and are stored under a changed key, while plain values keep their own key.
 * Objects round-trip with or without a secret. Set and delete calls raise the manager's static
 * events and an EventSystem event in a fixed order.
 */
using System;
using System.Collections.Generic;
using P31.Extensions;
using UnityEngine;
using Xunit;

namespace Tests.Audio
{
	public class PlayerPrefsManagerTests : EngineTest
	{
		public class Profile
		{
			public string Name;
			public int Level;
		}

		[Fact]
		public void EncryptedValuesReadBackOnlyWithTheirSecret()
		{
			PlayerPrefsManager.SetInt("coins", 250, "s3cret");
			PlayerPrefsManager.SetFloat("speed", 1.5f, "s3cret");
			PlayerPrefsManager.SetString("name", "Rex", "s3cret");
			PlayerPrefsManager.SetBool("vip", true, "s3cret");

			Assert.Equal(250, PlayerPrefsManager.GetInt("coins", 0, "s3cret"));
			Assert.Equal(1.5f, PlayerPrefsManager.GetFloat("speed", 0f, "s3cret"));
			Assert.Equal("Rex", PlayerPrefsManager.GetString("name", "none", "s3cret"));
			Assert.True(PlayerPrefsManager.GetBool("vip", false, "s3cret"));

			// A wrong secret yields the default passed in, or the type's default where none is
			// given: 0 and false.
			Assert.Equal(7, PlayerPrefsManager.GetInt("coins", 7, "wrong"));
			Assert.Equal("none", PlayerPrefsManager.GetString("name", "none", "wrong"));
			Assert.False(PlayerPrefsManager.GetBool("vip", "wrong"));
			Assert.Equal(0, PlayerPrefsManager.GetInt("coins", "wrong"));

			foreach (var key in new[] { "coins", "speed", "name", "vip" })
			{
				// Encrypted entries sit under the ToMD5 form of the key rather than the key
				// itself, and their stored text does not contain the plain value.
				Assert.False(PlayerPrefs.HasKey(key));
				Assert.True(PlayerPrefsManager.HasKey(key, true));
				Assert.DoesNotContain("Rex", PlayerPrefs.GetString(key.ToMD5()));
			}
		}

		[Fact]
		public void PlainValuesUseTheirOwnKeysAndDefaults()
		{
			PlayerPrefsManager.SetBool("sound", true);
			PlayerPrefsManager.SetFloat("speed", 0.25f);
			// A bool is stored as the int 1 under the key as given.
			Assert.Equal(1, PlayerPrefs.GetInt("sound"));
			Assert.True(PlayerPrefsManager.GetBool("sound", false));
			Assert.Equal(0.25f, PlayerPrefsManager.GetFloat("speed"));
			Assert.True(PlayerPrefsManager.GetBool("missing", true));
			Assert.Equal("x", PlayerPrefsManager.GetString("missing", "x", null));
		}

		[Theory]
		[InlineData(null)]
		[InlineData("s3cret")]
		public void ObjectsRoundTripAndAMissingOneStoresItsDefault(string secret)
		{
			PlayerPrefsManager.SetObject("profile", new Profile { Name = "Rex", Level = 3 }, secret);
			var read = PlayerPrefsManager.GetObject<Profile>("profile", secret);
			Assert.Equal("Rex", read.Name);
			Assert.Equal(3, read.Level);

			var fallback = new Profile { Name = "New", Level = 1 };
			// A missing object returns the very default that was passed and stores it, so a later
			// read with another default still gets New.
			Assert.Same(fallback, PlayerPrefsManager.GetObject("other", fallback, secret));
			Assert.True(PlayerPrefsManager.HasKey("other", secret != null));
			Assert.Equal("New", PlayerPrefsManager.GetObject("other", new Profile(), secret).Name);
		}

		[Fact]
		public void ChangesAndDeletionsRaiseTheirEvents()
		{
			var seen = new List<string>();
			Action<string> changed = key => seen.Add("changed " + key);
			Action<string> deleted = key => seen.Add("deleted " + key);
			Action all = () => seen.Add("all");
			Action<PlayerPrefsEvent> sent = e => seen.Add("event " + e.Key);
			PlayerPrefsManager.OnChanged += changed;
			PlayerPrefsManager.OnDeleteKey += deleted;
			PlayerPrefsManager.OnDeleteAll += all;
			Singleton<EventSystem>.Instance.AddListener(sent);
			// The handlers come off in finally, so a failed assertion leaves no static
			// subscriptions behind for later tests.
			try
			{
				PlayerPrefsManager.SetInt("a", 1);
				PlayerPrefsManager.SetString("b", "x", "s3cret");
				PlayerPrefsManager.DeleteKey("a");
				Assert.False(PlayerPrefsManager.HasKey("a"));
				PlayerPrefsManager.DeleteKey("b");
				Assert.False(PlayerPrefsManager.HasKey("b", true));
				PlayerPrefsManager.DeleteAll();
			}
			finally
			{
				PlayerPrefsManager.OnChanged -= changed;
				PlayerPrefsManager.OnDeleteKey -= deleted;
				PlayerPrefsManager.OnDeleteAll -= all;
				Singleton<EventSystem>.Instance.RemoveListener(sent);
			}

			// Each set sends the EventSystem event before OnChanged, and each delete raises
			// OnDeleteKey then OnChanged. DeleteAll, with no keys left, adds only all.
			Assert.Equal(new[] { "event a", "changed a", "event b", "changed b", "deleted a", "changed a", "deleted b", "changed b", "all" }, seen);
		}
	}
}
