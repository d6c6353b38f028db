using System.Collections;
using System.Collections.Generic;
using elbeRo.Database;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;

namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// Offers missions to the player for free enclosures and ends them when the day is cycled.
    /// </summary>
    public sealed class MissionManager
    {
        /// <summary>
        /// For each empty enclosure in turn (null entries are skipped), picks a random mission
        /// whose animals fit the enclosure's building and shows it; an accepted mission moves its
        /// animals in until the next day. Reports MissionGoal progress "accept" or "deny" with the
        /// animals' "type".
        /// </summary>
        public IEnumerator StartMissions(IPlayer player, List<EnclosureRecord> enclosures)
        {
            foreach (var enclosure in enclosures)
            {
                if (!enclosure || !enclosure.IsEmpty)
                {
                    continue;
                }

                var building = player.Record.Buildings.Find(b => b.TryGetEnclosure(enclosure.Guid, out _));
                var candidates = new List<MissionSettings>(AbstractDatabase<MissionSettings>.GetArrayOfItems());
                candidates.RemoveAll(m => building == null || (m.GetAnimalType() & building.Settings.AnimalType) == 0);
                if (candidates.Count == 0)
                {
                    continue;
                }

                var mission = new MissionRecord(candidates[UnityEngine.Random.Range(0, candidates.Count)], enclosure);
                bool? accepted = null;
                UIMissionStartDialog.Instance.Show(mission, a => accepted = a);
                while (accepted == null)
                {
                    yield return null;
                }

                if (accepted.Value)
                {
                    enclosure.Mission = mission.Settings;
                }

                QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1)
                    .AddParameter("trigger", accepted.Value ? "accept" : "deny")
                    .AddParameter("type", mission.Settings.GetAnimalType()));
            }
        }

        /// <summary>
        /// Ends the day in every enclosure of the player, one after the other. An enclosure with
        /// guests shows its mission's result; once the dialog hides, the reward is paid (PlayerGoal
        /// progress MissionReward), MissionGoal progress "finish" with the animals' "type" and
        /// SatisfactionGoal progress with the enclosure's "record" are reported, and the guests
        /// leave. Then the night has emptied the bowls, and made dirty the enclosure the guests
        /// stayed in. Last, the new day offers missions, as the shop does for new animals: each
        /// unlocked building of the player gets one for its first empty unlocked enclosure.
        /// </summary>
        public IEnumerator FinishMissions(IPlayer player)
        {
            var enclosures = new List<EnclosureRecord>();
            foreach (var building in player.Record.Buildings)
            {
                building.FindAll(enclosures, e => true);
            }

            foreach (var enclosure in enclosures)
            {
                bool occupied = !enclosure.IsEmpty;
                if (occupied)
                {
                    var mission = new MissionRecord(enclosure.Mission, enclosure);
                    bool hidden = false;
                    UIMissionFinishDialog.Instance.Show(mission, () =>
                    {
                        // Read on hiding, after a watched bonus video has set the multiplier.
                        player.Record.Credits += mission.GetReward();
                        QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1)
                            .AddParameter("trigger", PlayerGoal.TriggerType.MissionReward));
                        hidden = true;
                    });
                    while (!hidden)
                    {
                        yield return null;
                    }

                    QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1)
                        .AddParameter("trigger", "finish")
                        .AddParameter("type", mission.Settings.GetAnimalType()));
                    QuestManager.ReportQuestProgress(QuestProgress.Create<SatisfactionGoal>(1)
                        .AddParameter("record", enclosure));
                    enclosure.Mission = null;
                }

                enclosure.FoodBowlState = enclosure.WaterBowlState = BowlState.Empty;
                enclosure.IsDirty |= occupied;
                if (enclosure.Controller)
                {
                    enclosure.Controller.UpdateView(false);
                }
            }

            var freeCages = new List<EnclosureRecord>();
            foreach (var building in player.Record.Buildings)
            {
                if (building.IsUnlocked)
                {
                    freeCages.Add(building.FindFirst(e => e.IsEmpty && e.IsUnlocked));
                }
            }

            yield return StartMissions(player, freeCages);
        }
    }
}
