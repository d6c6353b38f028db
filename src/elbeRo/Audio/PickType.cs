namespace elbeRo.Audio
{
	/// <summary>
	/// How an audio object picks the next of its clips.
	/// </summary>
	public enum PickType
	{
		/// <summary>Always the first clip.</summary>
		Disabled,
		/// <summary>Any clip at random.</summary>
		Random,
		/// <summary>The clips in order.</summary>
		Sequence,
		/// <summary>At random, but never the same clip twice in a row.</summary>
		RandomNotTwice,
		/// <summary>The first clip, then the others in a loop.</summary>
		LoopStartingWithFirst
	}
}
