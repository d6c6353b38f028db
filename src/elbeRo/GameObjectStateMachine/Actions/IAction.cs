namespace elbeRo.GameObjectStateMachine.Actions
{
    /// <summary>
    /// Marks the actions made for a game object statemachine; states of a
    /// <see cref="GameObjectStateMachine.StateMachine"/> accept them beside the generic ones.
    /// </summary>
    public interface IAction : elbeRo.Statemachine.IAction
    {
    }
}
