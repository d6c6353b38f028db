/// <summary>
/// A plain object kept by <see cref="ObjectPoolManager"/>.
/// </summary>
public interface IPoolObject
{
	/// <summary>
	/// Called when the object goes back to the pool; clears its state.
	/// </summary>
	void OnReturnedToPool();
}
