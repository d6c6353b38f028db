using elbeRo.Database;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    /// <summary>
    /// Base for all goal assets; each subclass pairs its settings with a matching controller and
    /// record.
    /// </summary>
    [DisallowMultipleComponent(typeof(AbstractQuestGoal))]
    public abstract class AbstractQuestGoal : IdAsset
    {
        [HideInInspector]
        [SerializeField]
        QuestSettings quest;

        /// <summary>
        /// Defaults to 1, so a new goal completes on a single matching progress event.
        /// </summary>
        [SerializeField]
        int value = 1;

        protected AbstractQuestGoal() : base()
        {
        }

        /// <summary>
        /// The number of times that a QuestProgress event
        /// must be received in order to complete that goal.
        /// </summary>
        public int Value
        {
            get
            {
                return value;
            }
        }

        public QuestSettings Quest
        {
            get
            {
                return quest;
            }
        }

        protected virtual void OnEnable()
        {
            // Goal assets live inside the quest asset, so they are kept out of the hierarchy view.
            hideFlags = HideFlags.HideInHierarchy;
        }

        /// <summary>
        /// Used by QuestSettings.GetIsValid, which in turn decides whether QuestChain.GetNextQuest
        /// may pick the quest.
        /// </summary>
        public virtual bool GetIsValid()
        {
            return true;
        }

        /// <summary>
        /// Create a controller from its settings and record.
        /// </summary>
        public abstract IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record);

        /// <summary>
        /// Create a record to store persistent information about the goal.
        /// </summary>
        public abstract QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0);
    }
}
