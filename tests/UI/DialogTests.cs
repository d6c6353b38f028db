using System;
using System.Collections.Generic;
using elbeRo.UI.UGUI;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.Ads;
using PetHotel.UI.Dialogs;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Buttons = PetHotel.UI.Dialogs.UIMessageBoxYesNoDialog.MessageBoxButtons;

namespace Tests.UI
{
	public class DialogTests : UITest
	{
		/// <summary>Loads the player and returns a dog mission in the first enclosure, fully satisfied.</summary>
		MissionRecord PlayWithMission()
		{
			Tap("PlayButton");
			var enclosure = scene.Enclosures[0].Record;
			enclosure.FoodBowlState = enclosure.WaterBowlState = BowlState.Full;
			enclosure.IsDirty = false;
			return new MissionRecord(data.DogMission, enclosure);
		}

		[Fact]
		public void MessageBox_RunsTheTappedButtonsCallbackOnce_AlsoWithPooledButtons()
		{
			int ok = 0, cancel = 0;
			for (int round = 1; round <= 2; round++)
			{
				UIMessageBoxDialog.Instance.Show("Head", "Text",
					new UIMessageBoxDialog.ButtonCallback("Ok", () => ok++),
					new UIMessageBoxDialog.ButtonCallback("Cancel", () => cancel++));
				Run(0.1f);
				Assert.Equal("Text", TextOf("MessageText"));
				var buttons = scene.MessageBoxDialog.GetComponentsInChildren<UGUIEventListener>(false);
				Assert.Equal(2, buttons.Length);
				Host.Click(Array.Find(buttons, b => b.GetComponentInChildren<Text>(false).text == "Ok").gameObject);
				Run(0.3f);
				Assert.Equal(round, ok);
				Assert.False(scene.MessageBoxDialog.gameObject.activeSelf);
			}
			Assert.Equal(0, cancel);
		}

		[Theory]
		[InlineData(Buttons.Yes | Buttons.No, "no")]
		[InlineData(Buttons.Yes, "yes")]
		public void YesNo_EscapeDeclinesWhenNoIsOfferedElseAccepts(Buttons buttons, string onEscape)
		{
			var answers = new List<string>();
			Action show = () => UIMessageBoxYesNoDialog.Instance.Show("Head", "Text", buttons, () => answers.Add("yes"), () => answers.Add("no"));
			show();
			Run(0.1f);
			Assert.Equal(buttons != Buttons.Yes, Shown("DeclineButton"));
			Escape();
			Assert.Equal(new[] { onEscape }, answers);
			Assert.False(scene.MessageBoxYesNoDialog.gameObject.activeSelf);

			show();
			Tap("AcceptButton");
			Assert.Equal(new[] { onEscape, "yes" }, answers);
		}

		[Fact]
		public void Progress_FollowsItsGetterHidesTheMenuIgnoresEscapeAndCallsBack()
		{
			float progress = 0.25f;
			int back = 0;
			UIProgressDialog.Instance.Show(null, () => progress, true, true, () => back++);
			Run(0.1f);
			var bar = Child(scene.ProgressDialog, "ProgressBar").GetComponent<Image>();
			Assert.Equal(0.25f, bar.fillAmount);
			Assert.False(scene.MainMenu.gameObject.activeSelf);
			progress = 0.75f;
			Escape();
			Assert.Equal(0.75f, bar.fillAmount);
			Assert.True(scene.ProgressDialog.gameObject.activeSelf);

			Tap("CloseButton");
			Assert.False(scene.ProgressDialog.gameObject.activeSelf);
			Assert.True(scene.MainMenu.gameObject.activeSelf);
			Assert.Equal(1, back);
		}

		[Theory]
		[InlineData(true, false)]
		[InlineData(false, true)]
		public void MissionStart_ShowsTheMissionAndEscapeSkipsWhenItCan(bool canBeSkipped, bool acceptedOnEscape)
		{
			data.DogMission.Set("canBeSkipped", canBeSkipped);
			var mission = PlayWithMission();
			var answers = new List<bool>();
			UIMissionStartDialog.Instance.Show(mission, answers.Add);
			Run(0.1f);
			Assert.Equal("Mission.Dog.Briefing", TextOf("BriefingTextLabel"));
			Assert.Same(data.Dog.PortraitImage, Child(scene.MissionStartDialog, "AnimalPortrait").GetComponent<Image>().sprite);
			Assert.Equal(canBeSkipped, Shown("SkipButton"));

			Escape();
			Assert.Equal(new[] { acceptedOnEscape }, answers);
			Assert.False(scene.MissionStartDialog.gameObject.activeSelf);
		}

		[Theory]
		[InlineData(false, 75)]
		[InlineData(true, 150)]
		public void MissionFinish_ScoresThenFliesTheRewardToTheHudBeforeClosing(bool watchVideo, int reward)
		{
			var mission = PlayWithMission();
			int closed = 0;
			UIMissionFinishDialog.Instance.Show(mission, () => closed++);
			Run(0.3f);
			Assert.Equal("0", TextOf("RewardCreditsText"));
			Assert.False(Shown("BonusButton"));
			Assert.False(Shown("SatisfactionIcon1"));
			Escape();
			Assert.True(scene.MissionFinishDialog.gameObject.activeSelf);

			Run(2.5f);
			for (int i = 1; i <= 4; i++)
				Assert.Equal(1f, GameScene.Find("SatisfactionIcon" + i).GetComponent<CanvasGroup>().alpha);
			Assert.Equal("75", TextOf("RewardCreditsText"));
			Assert.Equal(Localizer.Get("Mission.Debriefing.Excellent"), TextOf("DebriefingTextLabel"));

			SupersonicManager.Instance.SetRewardedVideoAvailable(watchVideo);
			if (watchVideo)
			{
				Host.Click(GameScene.Find("BonusButton"));
				Host.RunFrame(0.02f);
				Assert.Equal("150", TextOf("RewardCreditsText"));
			}
			else
				Escape();

			var coins = Child(scene.HUD, "CreditsChangedEffect").GetComponent<ParticleSystem>();
			Run(reward * 0.1f - 0.7f);
			Assert.True(scene.MissionFinishDialog.gameObject.activeSelf);
			Run(1.5f);
			Assert.Equal(reward, coins.particleCount);
			Assert.False(scene.MissionFinishDialog.gameObject.activeSelf);
			Assert.Equal(1, closed);
			Assert.Empty(errors);
		}

		[Fact]
		public void Options_SlidersShowAndSetTheSavedVolume_AndLegalOpensTheLink()
		{
			AudioManager.Instance.GetCategory(AudioManager.musicCategoryId).Set("volume", 0.5f);
			AudioManager.SetVolume(AudioManager.musicCategoryId, 0.8f);
			for (int i = 0; i < 2; i++)
			{
				Tap("OptionsButton");
				Assert.Equal(0.8f, GameScene.Find("MusicSlider").GetComponent<Slider>().value, 4);
				Tap("CloseButton");
			}
			Assert.Equal(0.8f, AudioManager.GetVolume(AudioManager.musicCategoryId, false), 4);

			Tap("OptionsButton");
			GameScene.Find("SfxSlider").GetComponent<Slider>().value = 0.3f;
			Assert.Equal(0.3f, AudioManager.GetVolume(AudioManager.sfxCategoryId, false), 4);

			Child(scene.OptionsDialog, "LegalButton").SetActive(true);
			Tap("LegalButton");
			Assert.Contains("Application.OpenURL: https://www.example.com/en/legal", logs);
		}

		[Fact]
		public void UpgradeRow_OpensTheLevelUpWhoseConfirmBuysIt_AlsoWhenTheRowIsReused()
		{
			Tap("PlayButton");
			var building = scene.Building.Controller.Record;
			Player.Record.Credits = 150;
			for (int i = 0; i < 2; i++)
			{
				UIUpgradeDialog.Instance.Show(building);
				Run(0.1f);
				Assert.Single(scene.UpgradeDialog.GetComponentsInChildren<UIUpgradeItem>(false));
				Assert.Equal("100", TextOf("CostsText"));
				Tap("UpgradeButton");
				Assert.False(scene.UpgradeDialog.gameObject.activeSelf);
				Assert.True(scene.LevelUpDialog.gameObject.activeSelf);
				Assert.Equal("1", TextOf("LevelText"));
				if (i == 0)
					Escape();
			}

			Tap("ConfirmButton");
			Assert.False(scene.LevelUpDialog.gameObject.activeSelf);
			Assert.Equal(50, Player.Record.Credits);
			Assert.Equal(1, building.GetCurrentLevel());
			Assert.True(Player.Record.Quests.Find(q => q.Settings.Id == "quest.upgrade").GetIsSucceeded());
			UIUpgradeDialog.Instance.Show(building);
			Run(0.1f);
			Assert.False(Shown("UpgradeButton"));
			Assert.True(Shown("Unlocked"));
		}

		[Fact]
		public void UpgradeAndLevelUp_WithoutEnoughCreditsBuyNothing()
		{
			Tap("PlayButton");
			var building = scene.Building.Controller.Record;
			Player.Record.Credits = 99;
			UIUpgradeDialog.Instance.Show(building);
			Run(0.1f);
			Tap("UpgradeButton");
			Assert.True(scene.UpgradeDialog.gameObject.activeSelf);
			Assert.False(scene.LevelUpDialog.gameObject.activeSelf);

			UILevelUpDialog.Instance.Show(building, building.GetUpgradeState(1));
			Tap("ConfirmButton");
			Assert.False(scene.LevelUpDialog.gameObject.activeSelf);
			Assert.Equal(99, Player.Record.Credits);
			Assert.Equal(0, building.GetCurrentLevel());
		}
	}
}
