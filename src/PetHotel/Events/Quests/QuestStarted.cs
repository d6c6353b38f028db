using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.Events.Quests
{
    /// <summary>
    /// Sent when the player accepted a new quest.
    /// </summary>
    public class QuestStarted : IPoolObject
    {
        /// <summary>
        /// The quest accepted.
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
