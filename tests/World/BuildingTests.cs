/*
 * World tests on a building record: buying upgrade levels through the player's checks, the state
 * machine that follows the current level, search in the upgrade graph, locking, and moving between
 * enclosures. Each test loads the scene through LoadBuilding and works on the record it returns. A
 * level is unlocked in three steps, in this order: find its record with TryGetUpgradeStateRecord,
 * pass it to UnlockUpgrade, then call SetCurrentLevel. Tests that listen on the event system
 * remove their listener in finally, so a failed assertion does not leave the handler in place for
 * later tests.
 */
using System.Collections.Generic;
using elbeRo.Statemachine;
using PetHotel.Events.World;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using Xunit;

namespace Tests.World
{
	public class BuildingTests : WorldTest
	{
		BuildingRecord LoadBuilding()
		{
			var scene = LoadScene();
			return scene.Building.Controller.Record;
		}

		[Fact]
		public void BuyingTheNextLevel_UnlocksItWithAnEventAndRaisesTheLevel()
		{
			var building = LoadBuilding();
			var player = LocalPlayer.Instance.Record;
			var level1 = building.GetUpgradeState(1);
			// The level-1 price lies between these two values: 99 credits is refused with
			// NotEnoughCredits and 150 is accepted.
			player.Credits = 99;
			Assert.Equal(UpgradeError.NotEnoughCredits, player.CanUpgradeBuilding(building, level1));
			player.Credits = 150;
			Assert.Equal(UpgradeError.None, player.CanUpgradeBuilding(building, level1));

			var events = new List<UpgradeStateRecord>();
			System.Action<BuildingUpgradeEvent> onUpgrade = e => { Assert.Same(building, e.Building); events.Add(e.Upgrade); };
			Singleton<EventSystem>.Instance.AddListener(onUpgrade);
			try
			{
				Assert.True(building.TryGetUpgradeStateRecord(level1, out var record));
				building.UnlockUpgrade(record);
				building.SetCurrentLevel(level1.Level);
				// Unlocking raises exactly one BuildingUpgradeEvent. It carries the unlocked
				// record, and the listener checks that it names this building.
				Assert.Equal(new[] { record }, events);
			}
			finally
			{
				Singleton<EventSystem>.Instance.RemoveListener(onUpgrade);
			}

			Assert.Equal(1, building.GetCurrentLevel());
			// After the unlock the same check returns AlreadyUnlocked instead of None, even though
			// the credits are unchanged.
			Assert.Equal(UpgradeError.AlreadyUnlocked, player.CanUpgradeBuilding(building, level1));
		}

		/// <summary>Logs the name of each state it is entered in.</summary>
		public class EnterLog : SerializedAction
		{
			/// <summary>
			/// The list is static, so entries from several loads of the state machine land in one
			/// place. Each test that uses it must clear it first.
			/// </summary>
			public static readonly List<string> Entered = new List<string>();

			public override void OnStateEnter() => Entered.Add(parent.name);
		}

		[Fact]
		public void TheRuntimeState_FollowsTheLevelAfterLoadAndLevelUp_EnteringEachOnce()
		{
			EnterLog.Entered.Clear();
			// The logger is attached to every level's state before the scene loads, so the state
			// entered on the first load is also recorded.
			foreach (var level in data.UpgradeLevels)
				level.AddAction(ScriptableObject.CreateInstance<EnterLog>());
			var building = LoadBuilding();
			Run(0.1f);
			Assert.Equal(new[] { "Level0" }, EnterLog.Entered);

			building.TryGetUpgradeStateRecord(building.GetUpgradeState(1), out var record);
			building.UnlockUpgrade(record);
			building.SetCurrentLevel(1);
			Run(0.1f);
			Assert.Equal(new[] { "Level0", "Level1" }, EnterLog.Entered);

			// The list is cleared before reloading. After Shutdown and Load, the machine enters
			// only the saved Level1 and never passes through Level0.
			EnterLog.Entered.Clear();
			LocalPlayer.Instance.Shutdown();
			LocalPlayer.Instance.Load();
			Run(0.1f);
			Assert.Equal(new[] { "Level1" }, EnterLog.Entered);
		}

		[Fact]
		public void CanBeUpgraded_NeedsTheUnlockedPredecessorInTheGraph()
		{
			var building = LoadBuilding();
			var level0 = building.GetUpgradeState(0);
			var level1 = building.GetUpgradeState(1);
			var settings = building.GetRuntimeSettings();

			// The graph is directed. A forward search from level0 reaches level1, a bottom-up
			// search from level1 reaches level0, and a forward search from level1 never finds
			// level0.
			Assert.Same(level1, settings.BreadthFirst(level0, n => n is UpgradeState s && s.Level == 1));
			Assert.Same(level0, settings.BreadthFirstBottomUp(level1, n => n != level1));
			Assert.Null(settings.BreadthFirst(level1, n => n == level0));
			// CanBeUpgraded is false for level0 and true for level1, whose predecessor level0 is
			// unlocked.
			Assert.False(building.CanBeUpgraded(level0));
			Assert.True(building.CanBeUpgraded(level1));

			// A record with no building in the world searches the graph of its settings.
			var unplaced = new BuildingRecord(data.Building);
			Assert.True(unplaced.CanBeUpgraded(unplaced.GetUpgradeState(1, false)));

			building.TryGetUpgradeStateRecord(level0, out var record0);
			// Locking level0 again makes level1 unreachable, and the player's check reports
			// PreviousUpgradeLocked.
			record0.Unlocked = false;
			Assert.False(building.CanBeUpgraded(level1));
			Assert.Equal(UpgradeError.PreviousUpgradeLocked, LocalPlayer.Instance.Record.CanUpgradeBuilding(building, level1));
		}

		[Fact]
		public void LockingTheBuilding_SendsOneEventAndResetsItsUpgrades()
		{
			var building = LoadBuilding();
			var level1 = building.GetUpgradeState(1);
			building.TryGetUpgradeStateRecord(level1, out var record);
			building.UnlockUpgrade(record);
			building.SetCurrentLevel(1);

			int events = 0;
			System.Action<BuildingUnlockEvent> onUnlock = e => { Assert.Same(building, e.Building); events++; };
			Singleton<EventSystem>.Instance.AddListener(onUnlock);
			try
			{
				// Setting the flag to false twice raises only one event. Locking also resets the
				// level to 0 and relocks level1, and unlocking again raises a second event.
				building.IsUnlocked = false;
				building.IsUnlocked = false;
				Assert.Equal(1, events);
				Assert.Equal(0, building.GetCurrentLevel());
				Assert.False(building.IsUpgradeUnlocked(level1));
				Assert.Equal(UpgradeError.BuildingLocked, LocalPlayer.Instance.Record.CanUpgradeBuilding(building, level1));
				building.IsUnlocked = true;
				Assert.Equal(2, events);
			}
			finally
			{
				Singleton<EventSystem>.Instance.RemoveListener(onUnlock);
			}
		}

		/// <summary>
		/// There are two enclosures. With all of them allowed, both next and previous from the
		/// first give the second (previous wraps around). With unlocked only, the second is skipped
		/// and the search comes back to the first, while starting from the second gives null.
		/// </summary>
		[Theory]
		[InlineData(false, 1, 1)]
		[InlineData(true, 0, 0)]
		public void NextAndPreviousEnclosure_WrapAndSkipLockedOnes(bool unlockedOnly, int next, int previous)
		{
			var building = LoadBuilding();
			var enclosures = new List<EnclosureRecord>();
			building.FindAll(enclosures, e => true);
			Assert.Equal(2, enclosures.Count);

			Assert.Same(enclosures[next], building.GetNextEnclosure(enclosures[0], unlockedOnly));
			Assert.Same(enclosures[previous], building.GetPreviousEnclosure(enclosures[0], unlockedOnly));
			Assert.Equal(unlockedOnly ? null : enclosures[0], building.GetNextEnclosure(enclosures[1], unlockedOnly));
		}
	}
}
