namespace elbeRo
{
	/// <summary>
	/// An entry of a <see cref="WeightedRandomList{T}"/>.
	/// </summary>
	public interface IHasRandomWeight
	{
		/// <summary>
		/// Gets the weight; the chance to be picked is the weight over the sum of all weights.
		/// </summary>
		float RandomWeight { get; }
	}
}
