namespace elbeRo.Statemachine
{
    /// <summary>
    /// Marks the generic actions that work in any statemachine, whatever game object or game
    /// logic it drives.
    /// </summary>
    public interface IStatemachineAction : IAction
    {
    }
}
