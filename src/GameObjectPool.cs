using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab copies. Instantiate reuses an inactive copy of the prefab when there is one;
/// ReturnToPool sends "OnReturnedToPool" to the copy's components and deactivates it.
/// </summary>
public static class GameObjectPool
{
	private static readonly Dictionary<GameObject, List<GameObject>> freeCopies = new Dictionary<GameObject, List<GameObject>>();
	private static readonly Dictionary<GameObject, GameObject> prefabOfCopy = new Dictionary<GameObject, GameObject>();

	/// <summary>
	/// Creates preallocate inactive copies of the prefab for later use.
	/// </summary>
	public static void RegisterObject(GameObject prefab, int preallocate)
	{
		var free = GetFreeCopies(prefab);
		for (int i = 0; i < preallocate; i++)
		{
			var copy = CreateCopy(prefab);
			copy.SetActive(false);
			free.Add(copy);
		}
	}

	/// <summary>
	/// Returns a copy of the prefab under parent, with the prefab's local position, rotation,
	/// scale and active state.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, Transform parent)
	{
		var free = GetFreeCopies(prefab);

		// Copies destroyed together with an earlier parent are dropped.
		free.RemoveAll(copy => !copy);

		GameObject instance;
		if (free.Count > 0)
		{
			instance = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}
		else
		{
			instance = CreateCopy(prefab);
		}

		var transform = instance.transform;
		transform.parent = parent;
		transform.localPosition = prefab.transform.localPosition;
		transform.localRotation = prefab.transform.localRotation;
		transform.localScale = prefab.transform.localScale;
		instance.SetActive(prefab.activeSelf);
		return instance;
	}

	/// <summary>
	/// Like <see cref="Instantiate(GameObject, Transform)"/>, placed at a world position.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3 position)
	{
		var instance = Instantiate(prefab, parent);
		instance.transform.position = position;
		return instance;
	}

	/// <summary>
	/// Takes a copy back. An object that did not come from the pool is destroyed; null, destroyed
	/// objects and copies that are already back are left alone.
	/// </summary>
	public static void ReturnToPool(GameObject instance)
	{
		if (!instance)
		{
			return;
		}

		GameObject prefab;
		if (!prefabOfCopy.TryGetValue(instance, out prefab))
		{
			Object.Destroy(instance);
			return;
		}

		var free = GetFreeCopies(prefab);
		if (free.Contains(instance))
		{
			return;
		}

		free.Add(instance);

		// Sent before deactivating, because messages do not reach inactive objects.
		instance.SendMessage("OnReturnedToPool", null, SendMessageOptions.DontRequireReceiver);
		instance.SetActive(false);
	}

	private static List<GameObject> GetFreeCopies(GameObject prefab)
	{
		List<GameObject> free;
		if (!freeCopies.TryGetValue(prefab, out free))
		{
			free = new List<GameObject>();
			freeCopies.Add(prefab, free);
		}

		return free;
	}

	private static GameObject CreateCopy(GameObject prefab)
	{
		var copy = Object.Instantiate(prefab);
		prefabOfCopy.Add(copy, prefab);
		return copy;
	}
}
