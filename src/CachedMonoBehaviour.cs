using UnityEngine;

/// <summary>
/// Base behaviour that caches its GameObject and Transform and knows when the application is
/// shutting down, so OnDestroy and OnDisable handlers can skip work then.
/// </summary>
public class CachedMonoBehaviour : MonoBehaviour
{
	private GameObject gameObjectCache;
	private Transform transformCache;

	/// <summary>
	/// Gets the GameObject, looked up once.
	/// </summary>
	public GameObject cachedGameObject
	{
		get
		{
			if (!this.gameObjectCache)
			{
				this.gameObjectCache = this.gameObject;
			}

			return this.gameObjectCache;
		}
	}

	/// <summary>
	/// Gets the Transform, looked up once.
	/// </summary>
	public Transform cachedTransform
	{
		get
		{
			if (!this.transformCache)
			{
				this.transformCache = this.transform;
			}

			return this.transformCache;
		}
	}

	/// <summary>
	/// Gets whether the application is quitting. Set by the first OnApplicationQuit message.
	/// </summary>
	public static bool IsApplicationShuttingDown { get; private set; }

	protected virtual void Awake()
	{
		this.gameObjectCache = this.gameObject;
		this.transformCache = this.transform;
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnApplicationQuit()
	{
		IsApplicationShuttingDown = true;
	}
}
