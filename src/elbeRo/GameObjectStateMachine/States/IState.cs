namespace elbeRo.GameObjectStateMachine.States
{
    /// <summary>
    /// Marks the states of a game object statemachine.
    /// </summary>
    public interface IState
    {
    }
}
