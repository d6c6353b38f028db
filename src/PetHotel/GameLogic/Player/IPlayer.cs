using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Player
{
    /// <summary>
    /// A player with a save record who can take on quests.
    /// </summary>
    public interface IPlayer
    {
        PlayerRecord Record { get; }

        /// <summary>
        /// Adds the quest to the player's quests; false when the player already has it.
        /// </summary>
        bool AcceptQuest(QuestRecord quest);
    }
}
