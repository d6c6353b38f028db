using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Decides whether a progress event counts for one goal of an active quest.
    /// </summary>
    public interface IQuestGoalController
    {
        /// <summary>
        /// The progress record of the goal.
        /// </summary>
        QuestGoalRecord Record { get; }

        /// <summary>
        /// True when the event counts for the goal; the caller then reports its progress.
        /// </summary>
        bool CheckProgressEvent(QuestProgress progress);
    }
}
