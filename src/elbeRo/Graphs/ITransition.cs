namespace elbeRo.Graphs
{
	/// <summary>
	/// A directed edge of a graph.
	/// </summary>
	public interface ITransition
	{
		/// <summary>
		/// Gets the node the transition leaves; null for a transition from any node.
		/// </summary>
		INode Source { get; }

		/// <summary>
		/// Gets the node the transition leads to.
		/// </summary>
		INode Destination { get; }
	}
}
