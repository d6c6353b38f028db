/*
 * Checks RuntimeQualitySettings. It picks a quality level from the screen size, then applies that
 * level's custom data, such as "shaderLOD" setting Shader.globalMaximumLOD. The asset is built by
 * reflection and registered as the resource "RuntimeQualitySettings". Dispose destroys it and
 * restores the resolution, quality level 0 and the global maximum LOD, so that later tests start
 * from the same state.
 */
using System;
using System.Collections;
using System.Reflection;
using elbeRo.Rendering;
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class RuntimeQualitySettingsTests : EngineTest
	{
		RuntimeQualitySettings asset;

		/// <summary>
		/// Registers the settings asset with one serialized key/value on one quality level, as the editor would store it.
		/// </summary>
		void RegisterAsset(int level, string key, object value)
		{
			// These private fields and the nested type are reached by name, so renaming them
			// breaks this helper.
			const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
			// One entry per quality name, so that array indexes match quality levels. Every level
			// except the given one stays empty.
			var levels = new RuntimeQualitySettings.CustomQualitySettings[QualitySettings.names.Length];
			for (int i = 0; i < levels.Length; i++)
				levels[i] = new RuntimeQualitySettings.CustomQualitySettings();
			var pairType = typeof(RuntimeQualitySettings.CustomQualitySettings).GetNestedType("Pair", BindingFlags.NonPublic);
			var pair = Activator.CreateInstance(pairType, true);
			pairType.GetField("key").SetValue(pair, key);
			// The value is stored in the string form that CustomSerializer produces, as the asset
			// holds it.
			pairType.GetField("value").SetValue(pair, CustomSerializer.SerializeToString(value));
			((IList)typeof(RuntimeQualitySettings.CustomQualitySettings).GetField("data", Private).GetValue(levels[level])).Add(pair);
			asset = ScriptableObject.CreateInstance<RuntimeQualitySettings>();
			typeof(RuntimeQualitySettings).GetField("customQualitySettings", Private).SetValue(asset, levels);
			Host.RegisterResource("RuntimeQualitySettings", asset);
		}

		public override void Dispose()
		{
			UnityEngine.Object.DestroyImmediate(asset);
			Screen.SetResolution(1280, 720, true);
			QualitySettings.SetQualityLevel(0);
			Shader.globalMaximumLOD = int.MaxValue;
			base.Dispose();
		}

		[Theory]
		[InlineData(640, 480, 5, 6)]
		[InlineData(8000, 4000, 0, 6)]
		[InlineData(640, 480, 5, 8)]
		public void AutoChooseQualityLevelPicksByScreenAndAppliesThatLevelsData(int width, int height, int expectedLevel, int qualityLevels)
		{
			// This must come before RegisterAsset, which sizes its array from
			// QualitySettings.names. The rows show that 640×480 picks level 5 whether there are 6
			// or 8 levels, and 8000×4000 picks level 0.
			Host.SetQualityLevels(qualityLevels);
			RegisterAsset(expectedLevel, "shaderLOD", 150);
			Screen.SetResolution(width, height, true);

			RuntimeQualitySettings.AutoChooseQualityLevel();

			Assert.Equal(expectedLevel, QualitySettings.GetQualityLevel());
			Assert.Equal(150, Shader.globalMaximumLOD);
			Assert.Equal(150, RuntimeQualitySettings.GetCustomData("shaderLOD", 0));
			// The third argument names a level to read. 5 - expectedLevel picks whichever of
			// levels 0 and 5 holds no data, so the default 7 comes back.
			Assert.Equal(7, RuntimeQualitySettings.GetCustomData("shaderLOD", 7, 5 - expectedLevel));
			Assert.Equal("none", RuntimeQualitySettings.GetCustomData("missing", "none"));
		}

		[Fact]
		public void WithoutTheAssetDefaultsAreReturnedAndNothingIsApplied()
		{
			Screen.SetResolution(640, 480, true);

			RuntimeQualitySettings.AutoChooseQualityLevel();

			// Without the asset the level is still chosen from the screen, but no data is applied
			// and every lookup returns its default.
			Assert.Equal(5, QualitySettings.GetQualityLevel());
			Assert.Equal(int.MaxValue, Shader.globalMaximumLOD);
			Assert.Equal(42, RuntimeQualitySettings.GetCustomData("shaderLOD", 42));
		}
	}
}
