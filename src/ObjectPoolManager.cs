using System;
using System.Collections.Generic;

/// <summary>
/// Pool of plain objects by type. Returned objects are reset through
/// <see cref="IPoolObject.OnReturnedToPool"/> and handed out again by CreateObject.
/// </summary>
public static class ObjectPoolManager
{
	private static readonly Dictionary<Type, Stack<object>> pools = new Dictionary<Type, Stack<object>>();

	public static T CreateObject<T>() where T : class, new()
	{
		Stack<object> pool;
		if (pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
		{
			return (T)pool.Pop();
		}

		return new T();
	}

	/// <summary>
	/// Takes an object from the pool and lets init fill it.
	/// </summary>
	public static T CreateObject<T>(Action<T> init) where T : class, new()
	{
		var obj = CreateObject<T>();
		init(obj);
		return obj;
	}

	/// <summary>
	/// Puts the object back for reuse. Null and objects already in the pool are ignored.
	/// </summary>
	public static void ReturnObject(object obj)
	{
		if (obj == null)
		{
			return;
		}

		Stack<object> pool;
		if (!pools.TryGetValue(obj.GetType(), out pool))
		{
			pool = new Stack<object>();
			pools.Add(obj.GetType(), pool);
		}

		if (pool.Contains(obj))
		{
			return;
		}

		var poolObject = obj as IPoolObject;
		if (poolObject != null)
		{
			poolObject.OnReturnedToPool();
		}

		pool.Push(obj);
	}
}
