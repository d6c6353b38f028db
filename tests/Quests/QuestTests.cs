/*
 * Checks the quest system on the example game data. Load starts the first quest of each chain.
 * Each goal type advances only on progress that matches it. Progress and quests survive a shutdown
 * and reload, and QuestDatabase moves through chains and skips quests whose goals cannot be met.
 * Events are recorded as "started", "changed" or "succeeded" with the quest id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using Xunit;

namespace Tests.Quests
{
	public class QuestTests : GameTest
	{
		[Fact]
		public void LoadStartsEveryChainAndProgressSucceedsTheFirstQuest()
		{
			Player.Load();
			// There are two chains, so Load starts two quests, each chain's first.
			Assert.Equal(new[] { "started quest.firstday", "started quest.upgrade" }, events);

			events.Clear();
			// The day cycle and the coin bag each count toward quest.firstday, and the second one
			// finishes it: two changes, then success.
			Player.TryCycleDay();
			Player.AddItem(data.CoinBag);
			Assert.Equal(new[] { "changed quest.firstday", "changed quest.firstday", "succeeded quest.firstday" }, events);
		}

		[Theory]
		[InlineData(typeof(PlayerGoal))]
		[InlineData(typeof(CollectibleGoal))]
		[InlineData(typeof(EnclosureGoal))]
		[InlineData(typeof(InteractionGoal))]
		[InlineData(typeof(MissionGoal))]
		[InlineData(typeof(MinigameGoal))]
		[InlineData(typeof(SatisfactionGoal))]
		[InlineData(typeof(UpgradeGoal))]
		public void ProgressAdvancesOnlyTheGoalItMatches(Type goalType)
		{
			Player.Load();
			// Every quest not started yet is accepted, so that each goal type has a live quest.
			// Quests are compared by their settings so none is accepted twice.
			foreach (var quest in data.Quests.Items.Where(q => !Player.Record.Quests.Exists(r => r.Settings == q)))
			{
				Player.AcceptQuest(new QuestRecord(quest));
			}
			// The test uses the first goal of the requested type across all quests.
			var goal = data.Quests.Items.SelectMany(q => q.Goals).First(g => g.GetType() == goalType);
			var building = new BuildingRecord(data.Building);
			var enclosure = building.LoadOrCreateEnclosure(data.Building.Enclosures[0]);
			events.Clear();

			// A mismatch returns None. Then Value - 1 matches return Reported, the last one adds
			// GoalFinished, and any further match returns None. For example, with a Value of 3 the
			// results are None, Reported, Reported, Reported|GoalFinished, None.
			Assert.Equal(ReportProgressResult.None, QuestManager.ReportQuestProgress(Progress(goal, false, building, enclosure)));
			for (int i = 1; i < goal.Value; i++)
			{
				Assert.Equal(ReportProgressResult.Reported, QuestManager.ReportQuestProgress(Progress(goal, true, building, enclosure)));
			}
			Assert.Equal(ReportProgressResult.Reported | ReportProgressResult.GoalFinished,
				QuestManager.ReportQuestProgress(Progress(goal, true, building, enclosure)));
			Assert.Equal(ReportProgressResult.None, QuestManager.ReportQuestProgress(Progress(goal, true, building, enclosure)));

			// Across all of the player's quests only this goal may be finished, which shows that
			// progress did not reach other goals.
			var finished = Player.Record.Quests.SelectMany(q => q.Settings.Goals.Where(g => q.CreateOrLoadGoalRecord(g).GetIsFinished()));
			Assert.Equal(new[] { goal }, finished);
			var expected = Enumerable.Repeat("changed " + goal.Quest.Id, goal.Value).ToList();
			// There is one change per counted report. The quest succeeds only when this was its
			// only goal.
			if (goal.Quest.Goals.Count == 1)
			{
				expected.Add("succeeded " + goal.Quest.Id);
			}
			Assert.Equal(expected, events);
		}

		/// <summary>
		/// An event of the goal's type that matches it, or one that differs in what the goal asks for.
		/// </summary>
		QuestProgress Progress(AbstractQuestGoal goal, bool match, BuildingRecord building, EnclosureRecord enclosure)
		{
			// The goals ask for cats, so Dog is the mismatch. Where the type stays Cat, the
			// mismatch is instead a different trigger, item or name.
			var type = match ? AnimalType.Cat : AnimalType.Dog;
			switch (goal)
			{
				case PlayerGoal _:
					// The goal counts day cycles; adding credits is the mismatch.
					return QuestProgress.Create<PlayerGoal>(1).AddParameter("trigger", match ? PlayerGoal.TriggerType.DayCycle : PlayerGoal.TriggerType.AddCredits);
				case CollectibleGoal _:
					return QuestProgress.Create<CollectibleGoal>(1).AddParameter("item", match ? data.CoinBag : data.Toy);
				case EnclosureGoal _:
					return QuestProgress.Create<EnclosureGoal>(1).AddParameter("trigger", "food").AddParameter("type", type);
				case InteractionGoal _:
					return QuestProgress.Create<InteractionGoal>(1).AddParameter("name", match ? "Toy" : "Door").AddParameter("type", AnimalType.Cat);
				case MissionGoal _:
					return QuestProgress.Create<MissionGoal>(1).AddParameter("trigger", match ? "accept" : "deny").AddParameter("type", AnimalType.Cat);
				case MinigameGoal _:
					return QuestProgress.Create<MinigameGoal>(1).AddParameter("minigame", data.EnclosureMinigame).AddParameter("type", type);
				case SatisfactionGoal _:
					// Half bowls and a clean floor give 2, full bowls 4; the goal asks for 3.
					enclosure.FoodBowlState = enclosure.WaterBowlState = match ? BowlState.Full : BowlState.Half;
					return QuestProgress.Create<SatisfactionGoal>(1).AddParameter("record", enclosure);
				default:
					// The goal asks for level 1; the building starts at 0.
					if (match && building.TryGetUpgradeStateRecord(data.UpgradeLevels[1], out var level1))
					{
						building.UnlockUpgrade(level1);
					}
					return QuestProgress.Create<UpgradeGoal>(1).AddParameter("record", building);
			}
		}

		[Fact]
		public void ProgressAndQuestsSurviveShutdownAndLoad()
		{
			Player.Load();
			// The day cycle counts before shutdown. After the reload a single coin finishes the
			// quest, which shows the earlier count was saved.
			Player.TryCycleDay();
			Player.Shutdown();
			Player.Load();

			// Both quests are reloaded in their original order.
			Assert.Equal(new[] { "quest.firstday", "quest.upgrade" }, Player.Record.Quests.Select(q => q.Settings.Id));
			events.Clear();
			Player.AddItem(data.Coin);
			Assert.Equal(new[] { "changed quest.firstday", "succeeded quest.firstday" }, events);
		}

		[Theory]
		[InlineData(AnimalType.Dog, 1, "quest.upgrade")]
		[InlineData(AnimalType.Cat, 1, "quest.guests")]
		[InlineData((AnimalType)0, 0, "quest.upgrade")]
		public void NextQuestSkipsQuestsWithInvalidGoals(AnimalType type, int targetLevel, string expected)
		{
			// The care chain becomes: first day, upgrade, guests. The player owns the dog house at level 0.
			var care = data.Chains[0];
			var upgrade = data.Chains[1][0];
			// This rewrites the upgrade goal. Only the cat row is skipped, so the next quest
			// becomes guests; the dog row and the zero row keep the upgrade quest.
			upgrade.Goals[0].Set("type", type).Set("targetLevel", targetLevel);
			care.Set("quests", new List<QuestSettings> { care[0], upgrade, care[1] });
			Player.Load();
			Player.Record.Buildings.Add(new BuildingRecord(data.Building));

			Assert.Equal(expected, QuestDatabase.GetNextQuest(care[0]).Id);
		}

		[Fact]
		public void ChainsCycleOrEndAndLookupsStayInRange()
		{
			var care = data.Chains[0];
			// The care chain wraps from its last quest to its first. Chain 1 ends after its only
			// quest, and nothing comes before a chain's first quest.
			Assert.Same(care[0], QuestDatabase.GetNextQuest(care[2]));
			Assert.Null(QuestDatabase.GetNextQuest(data.Chains[1][0]));
			Assert.Same(care[1], QuestDatabase.GetPreviousQuest(care[2]));
			Assert.Null(QuestDatabase.GetPreviousQuest(care[0]));
			// Out-of-range lookups return null rather than throwing: the care chain has three
			// quests, and there are two chains.
			Assert.Null(QuestDatabase.GetQuestAt(0, 3));
			Assert.Null(QuestDatabase.GetQuestAt(2, 0));
			// GetGoal returns a goal of the given type; here it is the second goal of the first
			// quest.
			Assert.Same(care[0].Goals[1], care[0].GetGoal<CollectibleGoal>());
		}
	}
}
