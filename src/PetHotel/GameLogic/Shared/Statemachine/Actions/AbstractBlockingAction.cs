using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
    /// <summary>
    /// Base for game actions that may hold their state until they finish, such as the minigame
    /// actions.
    /// </summary>
    public abstract class AbstractBlockingAction : SerializedAction
    {
    }
}
