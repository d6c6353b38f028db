namespace PetHotel.GameLogic.Minigames.Statemachine
{
    /// <summary>
    /// Marks actions written for minigame statemachines.
    /// </summary>
    public interface IMinigameStatemachineAction
    {
    }
}
