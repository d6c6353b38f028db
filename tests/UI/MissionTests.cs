/*
 * UI tests drive the game by tapping named buttons, then check the player record, the enclosure
 * records and the quest goals. Each test begins with TakeInCats, which goes through play, the shop
 * and the first mission so that the first cat enclosure is occupied. Further quests are accepted
 * directly on the player. Run calls between taps give dialogs that appear or close later time to
 * do so before they are checked.
 */
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.IAP;
using Xunit;

namespace Tests.UI
{
	public class MissionTests : UITest
	{
		/// <summary>Plays, buys the cats and accepts the mission offered when the shop closes.</summary>
		EnclosureRecord TakeInCats()
		{
			Tap("PlayButton");
			Tap("IAPButton");
			// The purchase is recorded directly on the manager while the shop is open, because the
			// mission this helper accepts is offered only after the shop closes.
			IAPManager.Instance.RecordPurchase(data.CatsUnlock.Id);
			Tap("CloseButton");
			Tap("AcceptButton");
			// This is the record of the first cat enclosure, which the accepted mission fills.
			return scene.CatEnclosures[0].Record;
		}

		[Fact]
		public void CyclingTheDay_ShowsTheMissionsResultAndPaysItOnClosing()
		{
			var enclosure = TakeInCats();
			// This is the third quest of the first chain. Its goal 1 finishes with any mission,
			// and its goal 2 needs more satisfaction than this setup reaches.
			var happyGuests = new QuestRecord(data.Chains[0][2]);
			Player.AcceptQuest(happyGuests);

			Tap("CycleDayButton");
			Assert.True(scene.MissionFinishDialog.gameObject.activeSelf);
			Run(2.5f);
			// Empty bowls in a clean enclosure: satisfaction 1.
			Assert.Equal("25", TextOf("RewardCreditsText"));
			// The reward is not paid while the dialog shows. Credits stay at 10 until Escape
			// closes it, then rise by the 25 shown, 10 + 25 = 35.
			Assert.Equal(10, Player.Record.Credits);
			Escape();
			Run(4f);
			Assert.False(scene.MissionFinishDialog.gameObject.activeSelf);
			Assert.Equal(35, Player.Record.Credits);
			// At the end of the day the guests have left and the enclosure is empty but dirty.
			Assert.True(enclosure.IsEmpty);
			Assert.True(enclosure.IsDirty);
			// The mission finished, but not with the satisfaction the quest asks for.
			var goals = happyGuests.Settings.Goals;
			Assert.True(happyGuests.CreateOrLoadGoalRecord(goals[1]).GetIsFinished());
			Assert.False(happyGuests.CreateOrLoadGoalRecord(goals[2]).GetIsFinished());
			Assert.Empty(errors);
		}

		[Fact]
		public void ANewDay_OffersEachUnlockedBuildingAMissionForItsFirstFreeEnclosureInTurn()
		{
			var cats = TakeInCats();
			Tap("CycleDayButton");
			Run(2.5f);
			Escape();
			Run(4f);

			// Once the cats have left, the dogs are offered first, then the cats' freed, dirty enclosure.
			Assert.Equal("Mission.Dog.Briefing", TextOf("BriefingTextLabel"));
			Tap("SkipButton");
			Assert.Equal("Mission.Cat.Briefing", TextOf("BriefingTextLabel"));
			Tap("AcceptButton");
			Assert.False(scene.MissionStartDialog.gameObject.activeSelf);
			Assert.True(scene.Enclosures[0].Record.IsEmpty);
			Assert.False(cats.IsEmpty);
			Assert.True(cats.IsDirty);
			Assert.Empty(errors);
		}

		[Fact]
		public void TappingTheFoodBowl_UsesAFoodItemAndCountsForTheCareGoal()
		{
			var enclosure = TakeInCats();
			var guests = new QuestRecord(data.Chains[0][1]);
			Player.AcceptQuest(guests);

			// With no cat food owned, the tap leaves the bowl empty. Once one item is added, the
			// next tap fills the bowl, uses up the item and finishes goal 1 of the second quest.
			Tap("CatHouse/Enclosure1/FoodBowl");
			Assert.Equal(BowlState.Empty, enclosure.FoodBowlState);
			Player.AddItem(data.CatFood);
			Tap("CatHouse/Enclosure1/FoodBowl");
			Assert.Equal(BowlState.Full, enclosure.FoodBowlState);
			Assert.Equal(0, Player.GetNumberOfItems(data.CatFood));
			Assert.True(guests.CreateOrLoadGoalRecord(guests.Settings.Goals[1]).GetIsFinished());
			Assert.Empty(errors);
		}
	}
}
