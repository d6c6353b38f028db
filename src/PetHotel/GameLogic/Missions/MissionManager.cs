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
    /// Offers missions to the player for free enclosures.
    /// </summary>
    public sealed class MissionManager
    {
        /// <summary>
        /// For each empty enclosure in turn (null entries are skipped), picks a random mission
        /// whose animals fit the enclosure's building and shows it; an accepted mission moves its
        /// animals in. Reports MissionGoal progress "accept" or "deny" with the animals' "type".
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
                    enclosure.IsEmpty = false;
                }

                QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1)
                    .AddParameter("trigger", accepted.Value ? "accept" : "deny")
                    .AddParameter("type", mission.Settings.GetAnimalType()));
            }
        }
    }
}
