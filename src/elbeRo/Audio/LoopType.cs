namespace elbeRo.Audio
{
	/// <summary>
	/// How an audio object loops.
	/// </summary>
	public enum LoopType
	{
		/// <summary>Plays one clip once.</summary>
		None,
		/// <summary>Loops one clip.</summary>
		Clip,
		/// <summary>Plays the clips one after the other, endlessly.</summary>
		Sequence,
		/// <summary>Plays the clips in random order, endlessly.</summary>
		SequenceRandomOrder,
		/// <summary>Plays the clips in order, then loops the last one.</summary>
		SequenceLoopLast,
		/// <summary>Plays the clips in order once.</summary>
		SequenceOnce
	}
}
