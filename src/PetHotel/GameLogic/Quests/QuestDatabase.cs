/*
 * A database of quest settings that also holds the quest chains. Its static helpers fetch the
 * database from Data, cast it to QuestDatabase and index into questChains, returning null for
 * out-of-range positions.
 */
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace PetHotel.GameLogic.Quests
{
    public sealed class QuestDatabase : AbstractDatabase<QuestSettings>
    {
        /// <summary>
        /// Indexed by QuestSettings.Chain, so a quest's chain value must match its chain's position
        /// in this array.
        /// </summary>
        [SerializeField]
        [VerifyContiguous]
        [HideInInspector]
        QuestChain[] questChains;

        public QuestDatabase() : base()
        {
        }

        public static QuestSettings GetQuestAt(int chain, int index)
        {
            AbstractDatabase<QuestSettings> database;
            Data.TryGetDatabase(out database);
            // The cast assumes that the database Data holds for QuestSettings is a QuestDatabase.
            var questDatabase = (QuestDatabase)database;

            // Both the chain and the position within it are bounds-checked. For example, with 3
            // chains, GetQuestAt(3, 0) returns null.
            if (chain >= 0 && chain < questDatabase.questChains.Length &&
                index >= 0 && index < questDatabase.questChains[chain].Count)
            {
                return questDatabase.questChains[chain][index];
            }

            return null;
        }

        public static int GetNumberOfQuestChains()
        {
            AbstractDatabase<QuestSettings> database;
            Data.TryGetDatabase(out database);
            var questDatabase = (QuestDatabase)database;
            return questDatabase.questChains.Length;
        }

        public static QuestSettings GetNextQuest(QuestSettings quest)
        {
            AbstractDatabase<QuestSettings> database;
            Data.TryGetDatabase(out database);
            var questDatabase = (QuestDatabase)database;

            // A quest whose Chain is outside the array has no successor here, and likewise no
            // predecessor below.
            if (quest.Chain >= 0 && quest.Chain < questDatabase.questChains.Length)
            {
                var chain = questDatabase.questChains[quest.Chain];
                return chain.GetNextQuest(quest);
            }

            return null;
        }

        public static QuestSettings GetPreviousQuest(QuestSettings quest)
        {
            AbstractDatabase<QuestSettings> database;
            Data.TryGetDatabase(out database);
            var questDatabase = (QuestDatabase)database;

            if (quest.Chain >= 0 && quest.Chain < questDatabase.questChains.Length)
            {
                var chain = questDatabase.questChains[quest.Chain];
                return chain.GetPreviousQuest(quest);
            }

            return null;
        }
    }
}
