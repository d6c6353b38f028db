using UnityEngine;

/// <summary>
/// Scene singleton component. The first instance registers itself in Awake and is reachable
/// through <see cref="Instance"/> until it is destroyed.
/// </summary>
public class MonoBehaviourSingleton<T> : CachedMonoBehaviour where T : MonoBehaviourSingleton<T>
{
	private static T instance;

	/// <summary>
	/// Gets the registered instance, or null when none exists or it was destroyed.
	/// </summary>
	public static T Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Registers this instance and calls <see cref="OnAwake"/>. A second instance only logs a
	/// warning and stays unregistered.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (instance && instance != this)
		{
			Debug.LogWarning("A second instance of the singleton " + typeof(T).Name + " was ignored.");
			return;
		}

		instance = (T)this;
		this.OnAwake();
	}

	/// <summary>
	/// Called once when this instance has been registered.
	/// </summary>
	protected virtual void OnAwake()
	{
	}

	protected virtual void OnDestroy()
	{
		if ((object)instance == this)
		{
			instance = null;
		}
	}
}
