using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.Events.Quests
{
    /// <summary>
    /// Sent when all goals of a quest are finished.
    /// </summary>
    public class QuestSucceeded : IPoolObject
    {
        /// <summary>
        /// The quest concerned.
        /// </summary>
        public QuestRecord Quest
        {
            get; set;
        }

        public void OnReturnedToPool()
        {
            Quest = null;
        }
    }
}
