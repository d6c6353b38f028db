using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames.Statemachine
{
    /// <summary>
    /// Root graph of a minigame: the states and transitions a MinigameRuntime runs.
    /// </summary>
    public sealed class MinigameStatemachine : SerializedStatemachine
    {
    }
}
