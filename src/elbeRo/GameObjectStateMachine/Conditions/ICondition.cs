namespace elbeRo.GameObjectStateMachine.Conditions
{
    /// <summary>
    /// Marks the conditions made for a game object statemachine; its transitions accept them
    /// beside the generic ones.
    /// </summary>
    public interface ICondition
    {
    }
}
