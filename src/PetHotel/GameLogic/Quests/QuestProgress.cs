using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Quests
{
    /// <summary>
    /// Pooled progress event: a goal type, an amount and named parameters for the goal controllers.
    /// </summary>
    public class QuestProgress : IPoolObject
    {
        Type goalType;
        int progress;
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// A quest progress event by itself is meaningless.
        /// Optionally, you can add parameters to describe the event more by calling AddParameter.
        /// Please ensure that you are calling the correct Create method.
        /// </summary>
        public QuestProgress() : base()
        {
        }

        /// <summary>
        /// The goal that the controller will match this with.
        /// </summary>
        public Type GoalType
        {
            get
            {
                return goalType;
            }
        }

        /// <summary>
        /// The progress that this event will report. AbstractQuestGoal.Value must be 1 for this number to have any meaning. 
        /// </summary>
        public int Progress
        {
            get
            {
                return progress;
            }
        }

        /// <summary>
        /// Returns false and the default when the key is missing; a value of another type throws on
        /// the cast.
        /// </summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);
            object objValue;
            if (parameters.TryGetValue(key, out objValue))
            {
                value = (T) objValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add a parameter so that the record knows what task it has completed
        /// </summary>
        public QuestProgress AddParameter(string key, object value)
        {
            // Adding a key twice throws, since the dictionary does not allow duplicates.
            parameters.Add(key, value);
            return this;
        }

        /// <summary>
        /// Clears everything so a reused object brings no stale parameters or goal type.
        /// </summary>
        public void OnReturnedToPool()
        {
            goalType = null;
            parameters.Clear();
            progress = 0;
        }

        /// <summary>
        /// T is the goal type that controllers match against; clearing again guards objects not
        /// reset by the pool.
        /// </summary>
        public static QuestProgress Create<T>(int progress) where T : AbstractQuestGoal
        {
            var progressObj = ObjectPoolManager.CreateObject<QuestProgress>();
            progressObj.goalType = typeof(T);
            progressObj.parameters.Clear();
            progressObj.progress = progress;

            return progressObj;
        }
    }
}
