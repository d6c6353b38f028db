namespace elbeRo.Audio
{
	/// <summary>
	/// Which category an audio object plays in. Custom must stay the default (0): it means the
	/// object's own category name.
	/// </summary>
	public enum CategoryType
	{
		/// <summary>The object's own category.</summary>
		Custom = 0,
		/// <summary>The music category.</summary>
		Music,
		/// <summary>The sound effects category.</summary>
		Sfx
	}
}
