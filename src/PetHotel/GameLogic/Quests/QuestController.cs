/*
 * Runs one active quest. The constructor links itself to the QuestRecord and builds a goal
 * controller for each non-null goal, using records from CreateOrLoadGoalRecord. ReportProgress
 * offers an event to every goal controller, updates the records of the goals that accept it and
 * sends quest events. Dispose empties the goal list and unlinks the record, so QuestManager can
 * later build a new controller for it.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using UnityEngine;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Quests.Controller;

namespace PetHotel.GameLogic.Quests
{
    public class QuestController : IDisposable
    {
        List<IQuestGoalController> goalControllers = new List<IQuestGoalController>();

        public QuestController(QuestRecord questRecord)
        {
            Record = questRecord;
            // QuestManager checks this link to avoid building a second controller for the same
            // record.
            Record.Controller = this;
            
            for(int i = 0; i < questRecord.Settings.Goals.Count; i++)
            {
                var goalSettings = questRecord.Settings.Goals[i];
                // Null goal slots are skipped, so goalControllers can hold fewer entries than
                // Goals.
                if (goalSettings)
                {
                    var goalController = goalSettings.CreateController(
                        questRecord, 
                        questRecord.CreateOrLoadGoalRecord(goalSettings));
                    goalControllers.Add(goalController);
                }
            }
        }

        public QuestRecord Record
        {
            get; private set;
        }

        /// <summary>
        /// Together with the true and false operators, this lets if (controller) test for null.
        /// QuestManager.AddQuest relies on it to turn a controller into its bool result.
        /// </summary>
        public static implicit operator bool(QuestController obj)
        {
            return !(obj == null);
        }

        public static bool operator true(QuestController obj)
        {
            return !(obj == null);
        }

        public static bool operator false(QuestController obj)
        {
            return obj == null;
        }

        public void Dispose()
        {
            int i = goalControllers.Count;
            while(--i >= 0)
            {
                goalControllers.RemoveAt(i);
            }

            if (Record)
            {
                Record.Controller = null;
            }
        }

        public ReportProgressResult ReportProgress(QuestProgress progress)
        {
            var result = ReportProgressResult.None;
            // Once a quest has succeeded, it ignores further events and returns None.
            if (!Record.GetIsSucceeded())
            {
                for (int i = 0; i < goalControllers.Count; i++)
                {
                    var currentController = goalControllers[i];
                    // Every goal sees the same event, so one event can advance several goals of
                    // this quest.
                    if (currentController.CheckProgressEvent(progress))
                    {
                        Debug.LogFormat("QuestGoalRecord.ReportProgress: progress reported: {0}, progress: {1}", progress.GoalType.Name, progress.Progress);
                        currentController.Record.ReportProgress(progress.Progress);
                        result |= ReportProgressResult.Reported;

                        if (currentController.Record.GetIsFinished())
                        {
                            // This flag is set whenever a goal that was just reported is finished
                            // after the update.
                            result |= ReportProgressResult.GoalFinished;
                        }
                    }
                }

                // Events are sent only if some goal accepted the event. QuestSucceeded is sent
                // only when this update left the record succeeded, because the check at the top
                // excludes a quest that had already succeeded.
                if (result != ReportProgressResult.None)
                {
                    Singleton<EventSystem>.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = Record);

                    if (Record.GetIsSucceeded())
                    {
                        Singleton<EventSystem>.Instance.SendEvent<QuestSucceeded>(@event => @event.Quest = Record);
                    }
                }
            }

            return result;
        }
    }
}
