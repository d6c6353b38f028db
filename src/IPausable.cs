/// <summary>
/// Something that can be paused and continued.
/// </summary>
public interface IPausable
{
	/// <summary>
	/// Gets whether it is paused.
	/// </summary>
	bool IsPaused { get; }

	/// <summary>
	/// Pauses. Returns false when already paused.
	/// </summary>
	bool Pause();

	/// <summary>
	/// Continues. Returns false when not paused.
	/// </summary>
	bool Continue();
}
