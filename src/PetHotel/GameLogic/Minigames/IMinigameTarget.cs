namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// What a minigame is played on, for example an enclosure; the runtime keeps it as its target.
    /// </summary>
    public interface IMinigameTarget
    {
    }
}
