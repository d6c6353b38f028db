/*
 * Base for minigame statemachine actions, giving each one the running minigame through its parent
 * statemachine's controller.
 */
using PetHotel.GameLogic.Shared.Statemachine.Actions;
using UnityEngine;


namespace PetHotel.GameLogic.Minigames.Statemachine.Actions
{
    /// <summary>
    /// Abstract class for Minigame actions.
    /// </summary>
    public abstract class AbstractAction:AbstractBlockingAction, IMinigameStatemachineAction
    {
        public MinigameRuntime Runtime
        {
            // A controller runtime that is not a MinigameRuntime comes back as null.
            get { return (Parent.ParentStatemachine as MinigameStatemachine).Controller.Runtime as MinigameRuntime; }
        }
    }
}
