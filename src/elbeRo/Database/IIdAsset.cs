namespace elbeRo.Database
{
	/// <summary>
	/// An asset with a persistent identifier, so records can store it by id and find it again
	/// through <see cref="Data"/>.
	/// </summary>
	public interface IIdAsset
	{
		/// <summary>
		/// Gets the persistent identifier.
		/// </summary>
		string Id { get; }
	}
}
