// Stand-in for UnityEngine.Events: UnityEvent and UnityAction, events with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Base of the engine's serializable events.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
	}

	/// <summary>
	/// An event with one argument; concrete events derive from it.
	/// </summary>
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			this.calls.Add(call);
		}

		/// <summary>
		/// Calls the listeners in the order they were added.
		/// </summary>
		public void Invoke(T0 arg0)
		{
			foreach (var call in this.calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}
