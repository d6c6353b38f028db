/*
 * Decides whether a progress event counts toward a SatisfactionGoal. Each enclosure counts only
 * once, and only when its average satisfaction reaches the goal's threshold; an accepted enclosure
 * is then stored in the goal record.
 */
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class SatisfactionGoalController : AbstractQuestGoalController<SatisfactionGoalRecord, SatisfactionGoal>
    {
        public SatisfactionGoalController(QuestRecord questRecord, SatisfactionGoal questGoal, SatisfactionGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            // The base check must pass first; the enclosure tests below can only narrow its
            // result.
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                EnclosureRecord enclosureRecord;
                progress.TryGetValue<EnclosureRecord>("record", out enclosureRecord);

                // An event with no enclosure record is rejected, and so is one for an enclosure
                // the record already holds, so the same enclosure never adds progress twice.
                if (enclosureRecord && !questGoalRecord.ContainsEnclosure(enclosureRecord))
                {
                    result &= enclosureRecord && enclosureRecord.GetAverageSatisfaction() >= questGoal.Satisfaction;

                    if (result)
                    {
                        // An enclosure is stored only when it passes. For example, with a
                        // threshold of 3, an average of 2 fails now but can still count later.
                        questGoalRecord.AddEnclosure(enclosureRecord);
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
