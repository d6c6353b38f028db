/*
 * Checks that a player's progress is written to player.json on Shutdown and read back by Load into
 * a freshly built world and fresh game data. The host is reset but pointed at the same persistent
 * data path before the rebuild, so the save file is the only link between the two runs.
 */
using System.IO;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using Xunit;

namespace Tests.World
{
	public class SaveLoadTests : WorldTest
	{
		[Fact]
		public void PlayerProgress_SurvivesShutdownAndLoad()
		{
			var scene = LoadScene();
			var player = LocalPlayer.Instance;
			player.Record.Credits = 150;
			// One TryCycleDay accounts for the gap between the 150 credits set here and the 160
			// read back, and for Days being 2.
			player.TryCycleDay();
			player.AddItem(data.Toy);
			var building = scene.Building.Controller.Record;
			building.TryGetUpgradeStateRecord(building.GetUpgradeState(1), out var upgrade);
			building.UnlockUpgrade(upgrade);
			building.SetCurrentLevel(1);
			scene.Enclosures[0].Record.IsDirty = true;
			scene.Enclosures[1].Record.IsUnlocked = true;
			player.Shutdown();
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "player.json")));

			// A new start: fresh world and data, the same save folder.
			Host.Reset();
			Host.SetPersistentDataPath(dataPath);
			data.Destroy();
			scene = Example.GameScene.Build(Example.GameData.Create());
			player.Load();

			var record = player.Record;
			Assert.Equal(160, record.Credits);
			Assert.Equal(2, record.Days);
			Assert.Equal(1, player.GetNumberOfItems(data.Toy));
			building = scene.Building.Controller.Record;
			Assert.Equal(2, record.Buildings.Count);
			Assert.Equal(1, building.GetCurrentLevel());
			var first = scene.Enclosures[0].Record;
			Assert.True(first.IsDirty);
			// The second enclosure was unlocked before saving, so after loading both next and
			// previous with unlocked only land on it instead of returning the first.
			Assert.Same(scene.Enclosures[1].Record, building.GetNextEnclosure(first, true));
			Assert.Same(scene.Enclosures[1].Record, building.GetPreviousEnclosure(first, true));
			Assert.Empty(errors);
		}
	}
}
