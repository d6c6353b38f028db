using System;
using System.Collections.Generic;
using System.IO;
using Example;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.Platform.IAP;
using PetHotel.UI.Menus.HUD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
	/// <summary>
	/// Base of the user interface tests: the example's scene on its main menu, every log line,
	/// and taps and escapes that let the screen settle.
	/// </summary>
	public abstract class UITest : Tests.World.WorldTest
	{
		protected readonly GameScene scene;
		protected readonly List<string> logs = new List<string>();

		protected static LocalPlayer Player => LocalPlayer.Instance;

		protected UITest()
		{
			// Subscribing before the scene is built also captures anything logged while it builds.
			Application.logMessageReceived += OnAnyLog;
			scene = GameScene.Build(data);
		}

		void OnAnyLog(string message, string stackTrace, LogType type) => logs.Add(message);

		/// <summary>Taps the active object with the name, then lets 0.6 s pass.</summary>
		protected static void Tap(string name)
		{
			var go = GameScene.Find(name);
			Assert.True(go, "no active " + name);
			Assert.True(Host.Click(go), name + " takes no tap");
			Run(0.6f);
		}

		protected static void Escape()
		{
			Host.PressKey(KeyCode.Escape);
			Run(0.6f);
		}

		protected static bool Shown(string name) => GameScene.Find(name);

		protected static string TextOf(string name) => GameScene.Find(name).GetComponent<Text>().text;

		/// <summary>The object with the name below the root, inactive ones included.</summary>
		protected static GameObject Child(Component root, string name) =>
			Array.Find(root.GetComponentsInChildren<Transform>(true), t => t.name == name).gameObject;

		public override void Dispose()
		{
			// The log event is static, so a handler left subscribed would keep adding to this
			// finished test's list.
			Application.logMessageReceived -= OnAnyLog;
			base.Dispose();
		}
	}

	public class MainMenuTests : UITest
	{
		[Fact]
		public void Play_SwapsToTheHudBehindTheShutterAndLoadsThePlayer()
		{
			var mask = scene.ShutterMask.transform.GetChild(0).gameObject;
			Assert.True(Host.Click(GameScene.Find("PlayButton")));
			// After one short frame the shutter is already covering the screen, but the menus have
			// not been swapped yet.
			Host.RunFrame(0.02f);
			Assert.True(mask.activeSelf);
			Assert.Same(scene.MainMenu, scene.MenuManager.CurrentMenu);

			// The swap happens only once the shutter has run its course, so the main menu is never
			// seen leaving.
			Run(0.6f);
			Assert.False(mask.activeSelf);
			Assert.Same(scene.HUD, scene.MenuManager.CurrentMenu);
			Assert.False(scene.MainMenu.gameObject.activeSelf);
			Assert.True(Player.IsInitialized);
			Assert.Equal("1", TextOf("DaysText"));
			Assert.Empty(errors);
		}

		[Fact]
		public void MenuButtons_OpenOptionsShopAchievementsAndMoreGames()
		{
			Tap("OptionsButton");
			Assert.True(scene.OptionsDialog.gameObject.activeSelf);
			Tap("CloseButton");
			Assert.False(scene.OptionsDialog.gameObject.activeSelf);

			Tap("IAPButton");
			Assert.True(scene.IAPShopDialog.gameObject.activeSelf);
			Assert.Equal(2, scene.IAPShopDialog.GetComponentsInChildren<Text>(false).Length);
			// The shop's purchase check is visible only as a log line carrying the app id.
			Assert.Contains(logs, l => l.Contains("com.ting.PetHotel") && l.Contains("checkPay"));
			Tap("CloseButton");

			// Both buttons are hidden for a later release; shown, they work.
			var achievements = Child(scene.MainMenu, "AchievementsButton");
			// Tap finds only active objects, so the hidden button is reached through Child and
			// switched on first.
			achievements.SetActive(true);
			Tap("AchievementsButton");
			Assert.Contains("Achievements: sign-in failed", logs);
			// With sign-in failing, the pending achievements must not be processed.
			Assert.DoesNotContain("Achievements: no pending achievements", logs);

			Child(scene.MainMenu, "MoreGameButton").SetActive(true);
			Tap("MoreGameButton");
			Assert.True(CrossPromo.CrossPromo.IsVisible);
			// The cross promo's visibility is static, so it is hidden here to keep it out of later
			// tests.
			CrossPromo.CrossPromo.SetState(CrossPromo.State.HIDDEN);
			Assert.Empty(errors);
		}

		[Fact]
		public void Back_ClosesAnOpenDialogFirstThenSendsTheAppToTheBackground()
		{
			Tap("OptionsButton");
			// The first back press only closes the dialog; the app must stay in front.
			Escape();
			Assert.False(scene.OptionsDialog.gameObject.activeSelf);
			Assert.DoesNotContain(logs, l => l.Contains("moveTaskToBack"));

			Escape();
			Assert.Contains(logs, l => l.Contains("moveTaskToBack"));
			Assert.Same(scene.MainMenu, scene.MenuManager.CurrentMenu);
		}
	}

	public class HUDTests : UITest
	{
		/// <summary>
		/// Every HUD test starts in the game, after Play.
		/// </summary>
		public HUDTests() => Tap("PlayButton");

		[Fact]
		public void LoadedLocalization_RedrawsTheShownTexts()
		{
			// The text is spoiled first, so only a redraw can bring back "1".
			GameScene.Find("DaysText").GetComponent<Text>().text = "stale";
			Localizer.Instance.InitializeData();
			Assert.Equal("1", TextOf("DaysText"));
		}

		[Fact]
		public void CycleDay_ShowsTheNextDayAndCountsUpTheDailyReward()
		{
			Tap("CycleDayButton");
			Assert.Equal("2", TextOf("DaysText"));
			// The credits count up over time, so right after the tap they have not reached 10.
			Assert.NotEqual("10", TextOf("CreditsText"));
			Run(2f);
			Assert.Equal("10", TextOf("CreditsText"));
			Assert.Equal(10, Player.Record.Credits);
		}

		[Fact]
		public void GoingToTheBackground_SavesTheGameForTheNextStart()
		{
			Tap("CycleDayButton");
			// Going to the background is what writes the save; nothing else saves before the
			// reset.
			Host.Pause(true);

			// A new start with the same save folder.
			Host.Reset();
			// The new start must read the same save folder, or it would begin again on day 1.
			Host.SetPersistentDataPath(dataPath);
			GameScene.Build(GameData.Create());
			Tap("PlayButton");
			Assert.Equal("2", TextOf("DaysText"));
		}

		[Fact]
		public void DailySpin_OpensOnlyOnceTheNextSpinTimeHasPassed()
		{
			Player.Record.NextSpinTime = DateTime.Now.AddMinutes(5);
			Tap("DailySpinButton");
			Assert.False(scene.DailySpinDialog.gameObject.activeSelf);
			// Minutes and seconds. Time passes between setting and reading, so both 04:xx and
			// 05:xx are allowed.
			Assert.Matches("^0[45]:[0-5][0-9]$", TextOf("DailySpinTimerText"));
			Assert.False(Shown("DailySpinEffect"));

			// One second in the past is enough for the spin to count as due.
			Player.Record.NextSpinTime = DateTime.Now.AddSeconds(-1);
			Tap("DailySpinButton");
			Assert.False(Shown("Clock"));
			Assert.True(Shown("DailySpinEffect"));
			Assert.True(scene.DailySpinDialog.gameObject.activeSelf);

			// The wheel gives a coin, which is paid as a credit.
			data.Settings.Set("collectibles", new List<WeightedRandomItemSettings> { new WeightedRandomItemSettings(data.Coin, 1f) });
			// With a single entry of weight 1, the wheel can only land on the coin.
			Tap("SpinButton");
			Assert.Equal(1, Player.Record.Credits);
			Assert.True(Shown("RewardNameText"));
			Assert.False(Shown("SpinButton"));
			Assert.Matches("^0[12]:[0-5][0-9]$", TextOf("DailySpinTimerText"));
		}

		[Fact]
		public void HomeAndEscape_CloseTheDialogFirstThenASecondPlayHandlesEachEventOnce()
		{
			Tap("OptionsButton");
			Assert.True(scene.OptionsDialog.gameObject.activeSelf);
			Escape();
			Assert.False(scene.OptionsDialog.gameObject.activeSelf);
			Assert.Same(scene.HUD, scene.MenuManager.CurrentMenu);

			// Leaving the HUD shuts the player down and writes player.json.
			Escape();
			Assert.Same(scene.MainMenu, scene.MenuManager.CurrentMenu);
			Assert.False(Player.IsInitialized);
			Assert.True(File.Exists(Path.Combine(dataPath, "player.json")));

			Tap("PlayButton");
			Assert.Same(scene.HUD, scene.MenuManager.CurrentMenu);
			Assert.True(Player.IsInitialized);
			// The first quest needs a day and a coin; it succeeds once, with one effect.
			Tap("CycleDayButton");
			Player.AddItem(data.Coin);
			Assert.True(Shown("QuestSucceededIndicator"));
			var effect = Child(scene.HUD, "QuestSucceededEffect").GetComponent<ParticleSystem>();
			// Two particles would mean the success was handled twice, by listeners left over from
			// the first play.
			Assert.Equal(1, effect.particleCount);
			Assert.Empty(errors);
		}

		[Fact]
		public void QuestButton_ListsTheQuestsAndClearsTheNewQuestIndicator()
		{
			// A fresh game starts with an unseen quest.
			Assert.True(Shown("NewQuestIndicator"));
			Tap("QuestButton");
			Assert.True(scene.QuestsDialog.gameObject.activeSelf);
			// There is one progress text per quest the player holds.
			Assert.Equal(Player.Record.Quests.Count, Array.FindAll(scene.QuestsDialog.GetComponentsInChildren<Text>(false), t => t.name == "ProgressText").Length);
			Assert.False(Shown("NewQuestIndicator"));
		}

		[Fact]
		public void ClaimingASucceededQuest_PaysItAndStartsTheNextOfItsChain()
		{
			Tap("CycleDayButton");
			Player.AddItem(data.Coin);
			Tap("QuestButton");
			// Both goals, the day and the coin, show as done.
			Assert.Equal("1/1 1/1", TextOf("ProgressText"));
			Tap("ClaimButton");

			// The day's 10, the coin's 1 and the quest's 20; the quest's cat food shows on the HUD.
			Assert.Equal(31, Player.Record.Credits);
			Assert.Equal(1, Player.GetNumberOfItems(data.CatFood));
			Assert.Equal("x1", TextOf("FoodNumberText"));
			Assert.Equal(new[] { "quest.upgrade", "quest.guests" }, Player.Record.Quests.ConvertAll(q => q.Settings.Id));
			Assert.False(Shown("ClaimButton"));
			Assert.False(Shown("QuestSucceededIndicator"));
		}

		[Fact]
		public void ShopButton_HidesOnceEveryShopItemIsBought()
		{
			IAPManager.Instance.RecordPurchase(data.CatsUnlock.Id);
			// The button stays while any shop item is still unbought.
			Assert.True(Shown("IAPButton"));
			IAPManager.Instance.RecordPurchase(data.CreditsPack.Id);
			Assert.False(Shown("IAPButton"));
		}

		[Fact]
		public void ClosingTheShop_OffersMissionsForTheNewAnimalTypes()
		{
			var cats = scene.CatBuilding.Controller.Record;
			Assert.False(cats.IsUnlocked);
			Tap("IAPButton");
			IAPManager.Instance.RecordPurchase(data.CatsUnlock.Id);
			Assert.True(cats.IsUnlocked);
			// The mission offer waits until the shop is closed.
			Assert.False(scene.MissionStartDialog.gameObject.activeSelf);
			Tap("CloseButton");
			Assert.True(scene.MissionStartDialog.gameObject.activeSelf);
			Assert.Equal("Mission.Cat.Briefing", TextOf("BriefingTextLabel"));

			Tap("AcceptButton");
			Assert.False(scene.MissionStartDialog.gameObject.activeSelf);
			Assert.False(scene.CatEnclosures[0].Record.IsEmpty);
			// The mission fills the first cat enclosure and leaves the dog enclosure alone.
			Assert.True(scene.Enclosures[0].Record.IsEmpty);
			// The new types are cleared, so closing the shop again offers nothing.
			Assert.Empty(Player.Record.NewAnimalTypes);
		}

		[Fact]
		public void ShowItemCollect_CountsFoodAndTreatsOnly()
		{
			Player.AddItem(data.DogFood);
			Player.AddItem(data.DogFood);
			Player.AddItem(data.Treat);
			var hud = UIHUDMenu.Instance;
			hud.ShowItemCollect(data.DogFood);
			hud.ShowItemCollect(data.Treat);
			// A coin is neither food nor treat, so it must leave both counters as they are.
			hud.ShowItemCollect(data.Coin);

			// The count is the player's stock of the item, not the number of calls: two dog foods
			// held, one call, so x2.
			Assert.Equal("x2", TextOf("FoodNumberText"));
			Assert.Same(data.DogFood.Image, hud.FoodImage.sprite);
			Assert.Equal("x1", TextOf("TreatNumberText"));
			Assert.Same(data.Treat.Image, hud.TreatImage.sprite);
		}
	}
}
