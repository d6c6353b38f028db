namespace elbeRo.Graphs
{
	/// <summary>
	/// A node of a graph (e.g. a state of a statemachine).
	/// </summary>
	public interface INode
	{
	}
}
