using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.Events.Quests
{
    /// <summary>
    /// Sent when the progress of a quest changed.
    /// </summary>
    public class QuestChangedEvent : IPoolObject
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
