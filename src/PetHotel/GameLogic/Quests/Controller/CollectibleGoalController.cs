using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts collected items listed in the goal. Parameter: "item" (ItemSettings), the item
    /// collected (LocalPlayer.AddItem sends it). A reference item and its target count as the same
    /// item.
    /// </summary>
    public class CollectibleGoalController : AbstractQuestGoalController<QuestGoalRecord, CollectibleGoal>
    {
        public CollectibleGoalController(QuestRecord questRecord, CollectibleGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            if (!base.CheckProgressEvent(progress))
            {
                return false;
            }

            ItemSettings item;
            progress.TryGetValue<ItemSettings>("item", out item);
            if (item)
            {
                var collected = Resolve(item);
                for (int i = 0; i < questGoal.Items.Count; i++)
                {
                    if (questGoal.Items[i] && Resolve(questGoal.Items[i]) == collected)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The target of a reference item, otherwise the item itself.
        /// </summary>
        static ItemSettings Resolve(ItemSettings item)
        {
            return item.Type == ItemType.Reference && item.Reference ? item.Reference : item;
        }
    }
}
