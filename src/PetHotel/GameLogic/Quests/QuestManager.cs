/*
 * Keeps a static list of QuestControllers, one per active QuestRecord, and sends each progress
 * event to all of them. Initialize builds controllers for the player's current quests, AddQuest
 * and RemoveQuest change the list, and Shutdown disposes them all. StartAllQuestChains lets the
 * player accept the first quest of each chain they hold no quest from.
 */
using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests
{
    public sealed class QuestManager : Singleton<QuestManager>
    {
        /// <summary>
        /// Because the list is static, it outlives any QuestManager instance and is emptied only
        /// through Shutdown or RemoveQuest.
        /// </summary>
        private static List<QuestController> questControllers = new List<QuestController>();

        public QuestManager() : base()
        {
        }

        public static void Initialize(IPlayer player)
        {
            var playerRecord = player.Record;
            foreach (var quest in playerRecord.Quests)
            {
                CreateController(quest);
            }
        }

        public static void Shutdown()
        {
            int i = questControllers.Count;
            // Walks from the end, so RemoveAt never shifts entries that are still to be visited.
            while (--i >= 0)
            {
                var controller = questControllers[i];

                controller.Dispose();
                questControllers.RemoveAt(i);
            }
        }

        public static bool AddQuest(QuestRecord questRecord)
        {
            var controller = CreateController(questRecord);

            // Returns false when the record already had a controller, because CreateController
            // then returns null.
            return controller;
        }

        public static bool RemoveQuest(QuestController controller)
        {
            bool result = questControllers.Remove(controller);
            if (result)
            {
                controller.Dispose();
            }

            return result;
        }

        public static ReportProgressResult ReportQuestProgress(QuestProgress progress)
        {
            ReportProgressResult combinedResult = ReportProgressResult.None;
            for (int i = 0; i < questControllers.Count; i++)
            {
                var controller = questControllers[i];

                combinedResult |= controller.ReportProgress(progress);
            }
            // The event goes back to the pool once every controller has seen it, so callers must
            // not use it after this call.
            ObjectPoolManager.ReturnObject(progress);

            return combinedResult;
        }

        public static void StartAllQuestChains(IPlayer player)
        {
            int numberOfChains = QuestDatabase.GetNumberOfQuestChains();
            
            for (int i = 0; i < numberOfChains; i++)
            {
                StartQuestChain(player, i);
            }
        }

        public static bool StartQuestChain(IPlayer player, int index)
        {
            var currentQuest = player.Record.Quests.FindFirst(q => q.Settings.Chain == index);
            // A chain is started only when the player holds no quest from it. For example, if a
            // chain 1 quest is already held, StartQuestChain(player, 1) returns false.
            if (!currentQuest)
            {
                var quest = QuestDatabase.GetQuestAt(index, 0);
                if (quest)
                {
                    return player.AcceptQuest(new QuestRecord(quest));
                }
            }
            return false;
        }
        
        static QuestController CreateController(QuestRecord record)
        {
            QuestController controller = null;

            // A record that is already linked to a controller gets no new one, which prevents
            // duplicate controllers reporting the same progress twice.
            if (record.Controller == null)
            {
                controller = new QuestController(record);
                questControllers.Add(controller);
            }

            return controller;
        }
    }
}
