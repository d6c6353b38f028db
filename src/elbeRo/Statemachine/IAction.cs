namespace elbeRo.Statemachine
{
    /// <summary>
    /// Marks every action a state can hold; <see cref="SerializedAction"/> implements it.
    /// </summary>
    public interface IAction
    {
    }
}
