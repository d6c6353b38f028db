/*
 * An ordered list of quests forming one chain, stored under a QuestDatabase. GetNextQuest steps
 * forward past empty slots and quests whose GetIsValid fails, wrapping to the start when cycle is
 * set. GetPreviousQuest simply steps one index back.
 */
using System.Collections.Generic;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;
using UnityEngine.Serialization;

namespace PetHotel.GameLogic.Quests
{
    public sealed class QuestChain : ScriptableObject, IIdAsset
    {
        [SerializeField]
        [VerifyNotNullOrEmpty]
        [Guid]
        string id;

        [HideInInspector]
        [SerializeField]
        QuestDatabase parent;

        [HideInInspector]
        [SerializeField]
        [VerifyContiguous]
        List<QuestSettings> quests = new List<QuestSettings>();

        /// <summary>
        /// When this is false, the last quest in the chain has no successor.
        /// </summary>
        [SerializeField]
        bool cycle = true;

        public QuestChain() : base()
        {
        }

        public QuestSettings this[int index]
        {
            get
            {
                return quests[index];
            }
        }

        public int Count
        {
            get
            {
                return quests.Count;
            }
        }

        public QuestDatabase Parent
        {
            get
            {
                return parent;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        void OnEnable()
        {
            // keep the chain out of the hierarchy
            hideFlags = HideFlags.HideInHierarchy;

            // Gives chains whose list was never serialized an empty list, so Count, Contains and
            // IndexOf can run.
            if (quests == null) quests = new List<QuestSettings>();
        }

        public bool Contains(QuestSettings quest)
        {
            return quests.Contains(quest);
        }

        public QuestSettings GetNextQuest(QuestSettings quest)
        {
            // A quest that is not in this chain gives -1, so the method returns null.
            int index = quests.IndexOf(quest);
            if (index != -1)
            {
                int start = index;
                // With cycle set, the search can come back to the starting quest itself. For
                // example, in a chain of 3 starting at index 1, it checks 2, then 0, then 1, and
                // returns the start quest if nothing else is valid. Without cycle, the index runs
                // past the end and the loop stops.
                do
                {
                    index = cycle ? (index + 1) % quests.Count : index + 1;

                    if (index < quests.Count)
                    {
                        var nextQuest = quests[index];
                        if (nextQuest && nextQuest.GetIsValid())
                        {
                            return nextQuest;
                        }
                    }
                }
                while (index < quests.Count && index != start);
            }

            return null;
        }

        public QuestSettings GetPreviousQuest(QuestSettings quest)
        {
            int index = quests.IndexOf(quest);
            // The first quest and quests not in the chain have no predecessor. Unlike
            // GetNextQuest, this neither wraps nor checks validity.
            return index <= 0 ? null : quests[index - 1];
        }
    }
}
