using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

/// <summary>
/// Type-keyed publish/subscribe bus. Events come from <see cref="ObjectPoolManager"/> and go back
/// to it once every listener has seen them. A listener of a base type gets derived events too.
/// </summary>
public class EventSystem
{
	private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

	public void AddListener<T>(Action<T> handler)
	{
		Delegate current;
		this.listeners.TryGetValue(typeof(T), out current);
		this.listeners[typeof(T)] = Delegate.Combine(current, handler);
	}

	public void RemoveListener<T>(Action<T> handler)
	{
		Delegate current;
		if (this.listeners.TryGetValue(typeof(T), out current))
		{
			this.listeners[typeof(T)] = Delegate.Remove(current, handler);
		}
	}

	/// <summary>
	/// Takes a pooled T, lets init fill it and sends it.
	/// </summary>
	public void SendEvent<T>(Action<T> init) where T : class, new()
	{
		this.SendEvent(ObjectPoolManager.CreateObject(init));
	}

	/// <summary>
	/// Sends the event to the listeners of its type and base types, then returns it to the pool.
	/// Listeners added or removed meanwhile take effect from the next event on.
	/// </summary>
	public void SendEvent(object evt)
	{
		var handlers = new List<Delegate>();
		for (var type = evt.GetType(); type != typeof(object); type = type.BaseType)
		{
			Delegate handler;
			if (this.listeners.TryGetValue(type, out handler) && handler != null)
			{
				handlers.Add(handler);
			}
		}

		var args = new[] { evt };
		foreach (var handler in handlers)
		{
			try
			{
				handler.DynamicInvoke(args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the handler's own exception rather than the reflection wrapper.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		ObjectPoolManager.ReturnObject(evt);
	}
}
