/*
 * An asset describing one quest: its localized name and description, image, goal assets, reward
 * items and credits, tokens, chain index and repeat settings. Its lookup helpers search the goal
 * list by type or id. The type lookups match subclasses as well as exact types and skip null
 * slots. GetIsValid combines the validity of all goals, which QuestChain uses to skip quests when
 * it picks the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using elbeRo;
using elbeRo.Database;
using elbeRo.Attributes;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Quests.Tokens;
using UnityEngine.Serialization;

namespace PetHotel.GameLogic.Quests
{
    public sealed class QuestSettings : IdAsset
    {
        [SerializeField]
        [Tooltip("This will be used as loca id.")]
        [HideInInspector]
        [LocalizedString]
        [VerifyLocalizationAvailable]
        string questName;

        [SerializeField]
        [LocalizedString]
        [HideInInspector]
        [VerifyLocalizationAvailable]
        string questDescription;

        [SerializeField]
        [Preview(typeof(Sprite))]
        [HideInInspector]
        Sprite image;

        [VerifyNotNull]
        [VerifyContiguous]
        [SerializeField]
        [HideInInspector]
        List<AbstractQuestGoal> goals;

        [VerifyNotNull]
        [VerifyContiguous]
        [SerializeField]
        List<ItemSettings> rewardItems;

        [SerializeField]
        int rewardCredits;

        [SerializeField]
        [HideInInspector]
        private List<AbstractToken> tokens;

        /// <summary>
        /// The index of this quest's chain in QuestDatabase's chain array; QuestDatabase checks it
        /// against the array's bounds before use.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [IntPopup(new int[] { 0, 1, 2 })]
        int chain;

        [SerializeField]
        bool repeat;

        [HideIf("repeat", false)]
        [SerializeField]
        float multiplier = 2f;

        public QuestSettings() : base()
        {
        }

        public string Name
        {
            get
            {
                return questName;
            }
        }

        public string Description
        {
            get
            {
                return questDescription;
            }
        }

        public Sprite Image
        {
            get
            {
                return image;
            }
        }

        public List<AbstractQuestGoal> Goals
        {
            get
            {
                return goals;
            }
        }

        public List<ItemSettings> RewardItems
        {
            get
            {
                return rewardItems;
            }
        }

        public int RewardCredits
        {
            get
            {
                return rewardCredits;
            }
        }

        /// <summary>
        /// Relies on OnEnable having replaced a missing list with an empty one.
        /// </summary>
        public bool HasRewardItems
        {
            get
            {
                return rewardItems.Count > 0;
            }
        }

        /// <summary>
        /// Zero or negative credits count as no credit reward.
        /// </summary>
        public bool HasRewardCredits
        {
            get
            {
                return rewardCredits > 0;
            }
        }

        public int Chain
        {
            get
            {
                return chain;
            }
        }

        public bool Repeat
        {
            get
            {
                return repeat;
            }
        }

        public float Multiplier
        {
            get
            {
                return multiplier;
            }
        }

        public List<AbstractToken> Tokens
        {
            get { return tokens; }
        }

        void OnEnable()
        {
            // Replaces lists missing from serialized data with empty ones, so the getters and
            // loops below don't meet a null list.
            if (goals == null) goals = new List<AbstractQuestGoal>();
            if (rewardItems == null) rewardItems = new List<ItemSettings>();

            if (tokens == null) tokens = new List<AbstractToken>();
        }

        /// <summary>
        /// Returns the first goal whose type is the given type or derives from it, or null if none
        /// matches.
        /// </summary>
        public AbstractQuestGoal GetGoal(Type type)
        {
            for (int count = Goals.Count, i = 0; i < count; i++)
            {
                var goal = Goals[i];
                if (goal && type.IsAssignableFrom(goal.GetType()))
                {
                    return goal;
                }
            }

            return null;
        }

        /// <summary>
        /// The generic form of GetGoal(Type). For example, GetGoal&lt;AbstractQuestGoal&gt;()
        /// returns the first non-null goal of any kind.
        /// </summary>
        public T GetGoal<T>() where T : AbstractQuestGoal
        {
            for (int count = Goals.Count, i = 0; i < count; i++)
            {
                var goal = Goals[i];
                if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
                {
                    return goal as T;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Appends matches to results in list order without clearing it first, so callers can reuse
        /// or pre-fill the list.
        /// </summary>
        public void GetGoals(IList<AbstractQuestGoal> results, Type type)
        {
            for(int count = Goals.Count, i = 0; i < count; i++)
            {
                var goal = Goals[i];
                if(goal && type.IsAssignableFrom(goal.GetType()))
                {
                    results.Add(goal);
                }
            }
        }

        public List<AbstractQuestGoal> GetGoals()
        {
            // Returns the stored list itself rather than a copy, so changes made through it alter
            // this asset's goals.
            return Goals;
        }

        /// <summary>
        /// Uses the same filtering as GetGoals(IList, Type) but is typed; results is appended to,
        /// not cleared.
        /// </summary>
        public void GetGoals<T>(IList<T> results) where T : AbstractQuestGoal
        {
            for (int count = Goals.Count, i = 0; i < count; i++)
            {
                var goal = Goals[i];
                if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
                {
                    results.Add(goal as T);
                }
            }
        }

        /// <summary>
        /// Compares each goal's Id exactly and returns the first match. When the method returns
        /// false, goal is null.
        /// </summary>
        public bool TryGetGoal(string id, out AbstractQuestGoal goal)
        {
            goal = null;
            for (int count = goals.Count, i = 0; i < count; i++)
            {
                if (Goals[i].Id == id)
                {
                    goal = goals[i];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A quest is valid only if each goal is valid, and an empty goal list counts as valid. The
        /// &amp;= operator does not short-circuit, so every goal's GetIsValid runs even after one
        /// has failed.
        /// </summary>
        public bool GetIsValid()
        {
            bool result = true;
            for(int count = goals.Count, i = 0; i < count; i++)
            {
                result &= goals[i].GetIsValid();
            }

            return result;
        }


    }
}
