namespace elbeRo.Statemachine.Conditions
{
    /// <summary>
    /// Marks the generic conditions that work on the transitions of any statemachine.
    /// </summary>
    public interface IStatemachineCondition
    {
    }
}
