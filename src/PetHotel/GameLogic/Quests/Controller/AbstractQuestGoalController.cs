using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Base goal controller: accepts events of its goal type while the goal is not finished;
    /// subclasses narrow the match by the event's parameters.
    /// </summary>
    public abstract class AbstractQuestGoalController<TRecord, TGoal> : IQuestGoalController
        where TRecord : QuestGoalRecord
        where TGoal : AbstractQuestGoal
    {
        protected TGoal questGoal;
        protected TRecord questGoalRecord;

        protected AbstractQuestGoalController(QuestRecord questRecord, TGoal questGoal, TRecord questGoalRecord)
        {
            this.questGoal = questGoal;
            this.questGoalRecord = questGoalRecord;
        }

        public QuestGoalRecord Record
        {
            get
            {
                return questGoalRecord;
            }
        }

        /// <summary>
        /// True for an event of this goal's type while the goal has a record and is not finished.
        /// </summary>
        public virtual bool CheckProgressEvent(QuestProgress progress)
        {
            return progress.GoalType == typeof(TGoal) && questGoalRecord != null && !questGoalRecord.GetIsFinished();
        }

        /// <summary>
        /// Reads the "type" parameter and matches it against the goal's animal filter: a filter
        /// of 0 accepts any event, otherwise the types must share a flag, so an event without a
        /// type only counts for unfiltered goals.
        /// </summary>
        protected static bool MatchesAnimalType(QuestProgress progress, AnimalType goalType)
        {
            AnimalType type;
            progress.TryGetValue<AnimalType>("type", out type);
            return goalType == 0 || (type & goalType) != 0;
        }
    }
}
