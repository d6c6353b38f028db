namespace elbeRo
{
	/// <summary>
	/// The framework's name for the global <see cref="global::CustomSerializer"/>.
	/// </summary>
	public static class CustomSerializer
	{
		/// <summary>
		/// Reads back an object written by <see cref="global::CustomSerializer.SerializeToString"/>.
		/// </summary>
		public static object DeserializeFromString(string s)
		{
			return global::CustomSerializer.DeserializeFromString(s);
		}
	}
}
