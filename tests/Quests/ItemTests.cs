/*
 * Checks item handling on the example game data. Coins turn into credits, other items are stocked
 * and saved, and reference items take their components, name and image from their target. Mission
 * reward and debriefing depend on the state of the enclosure, and random collectibles follow their
 * weights. GameTest provides the data and shuts the player down between tests.
 */
using System.Collections.Generic;
using System.Linq;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.World.Buildings;
using Xunit;

namespace Tests.Quests
{
	public class ItemTests : GameTest
	{
		[Fact]
		public void CoinsAddCreditsAndOtherItemsAreStockedWithTheirIconAfterLoading()
		{
			Player.Load();
			Player.AddItem(data.CoinBag);
			Player.AddItem(data.Coin);
			Player.AddItem(data.Toy);
			// The coin bag holds ten coins of one.
			Assert.Equal(11, Player.Record.Credits);

			Player.Shutdown();
			Player.Load();
			// After a reload only the toy remains, with a count of 1. Its icon is the very image
			// object from the item settings.
			Assert.Equal(new[] { ("item.toy", 1) }, Player.Record.Items.Select(i => (i.ItemSettingsId, i.Count)));
			Assert.Same(data.Toy.Image, Player.Record.Items[0].Icon);
		}

		[Fact]
		public void ReferenceItemsUseTheComponentsAndDataOfTheirTarget()
		{
			// The coin bag is a reference to the coin. It returns the coin's component instance,
			// name and image, but keeps its own count of 10.
			Assert.Same(data.Coin.GetComponent<CoinComponent>(), data.CoinBag.GetComponent(typeof(CoinComponent)));
			Assert.Equal((data.Coin.Name, data.Coin.Image, 10), (data.CoinBag.Name, data.CoinBag.Image, data.CoinBag.Count));
			Assert.Equal(AnimalType.Dog, data.DogFood.GetComponent<FoodComponent>().AnimalType);
			Assert.Null(data.Toy.GetComponent<AbstractItemComponent>());

			var treats = new List<AbstractItemComponent>();
			// GetComponents adds to the list. The FoodComponent query adds nothing, so only the
			// treat's TreatComponent ends up in the list.
			data.Treat.GetComponents(treats, typeof(FoodComponent));
			data.Treat.GetComponents(treats, typeof(TreatComponent));
			Assert.Equal(new[] { typeof(TreatComponent) }, treats.Select(c => c.GetType()));
		}

		[Theory]
		[InlineData(BowlState.Empty, true, 1, 25, "Mission.Debriefing.Bad")]
		[InlineData(BowlState.Half, false, 1, 50, "Mission.Debriefing.Okay")]
		[InlineData(BowlState.Full, false, 2, 150, "Mission.Debriefing.Excellent")]
		public void MissionRewardAndDebriefingFollowTheSatisfaction(BowlState bowls, bool dirty, int bonus, int reward, string debriefing)
		{
			// The enclosure comes from a new building record, not from the player's record.
			var enclosure = new BuildingRecord(data.Building).LoadOrCreateEnclosure(data.Building.Enclosures[0]);
			enclosure.FoodBowlState = enclosure.WaterBowlState = bowls;
			enclosure.IsDirty = dirty;
			// According to the rows, empty dirty bowls give 25 and "Bad", half bowls give 50 and
			// "Okay", and full bowls with a bonus of 2 give 150 and "Excellent".
			var mission = new MissionRecord(data.DogMission, enclosure) { BonusMultiplier = bonus };

			Assert.Equal(reward, mission.GetReward());
			Assert.Equal(Localizer.Get(debriefing), mission.GetLocalizedDebriefing());
		}

		[Fact]
		public void RandomCollectiblesFollowTheWeights()
		{
			// Weights: coin 4, coin bag 1, dog food 2, cat food 2, treat 1, toy 1 (of 11).
			var counts = Enumerable.Range(0, 5500).Select(_ => GameSettings.GetRandomItem())
				.GroupBy(i => i).ToDictionary(g => g.Key, g => g.Count());
			// All six items appear. Each range is centred on weight / 11 × 5500: coin 2000, dog
			// food 1000, toy 500.
			Assert.Equal(6, counts.Count);
			Assert.InRange(counts[data.Coin], 1700, 2300);
			Assert.InRange(counts[data.DogFood], 850, 1150);
			Assert.InRange(counts[data.Toy], 350, 650);
		}
	}
}
