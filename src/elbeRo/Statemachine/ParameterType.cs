namespace elbeRo.Statemachine
{
    /// <summary>
    /// The kind of value a <see cref="StatemachineParameter"/> holds.
    /// </summary>
    public enum ParameterType
    {
        Float,
        Int,
        String,
        Bool,
        Vector2,
        Vector3,
        Object,
        GameObject,
        Instance
    }
}
