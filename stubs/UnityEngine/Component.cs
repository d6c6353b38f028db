// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts attached to a GameObject, with the
// engine's Awake/OnEnable/OnDisable bookkeeping.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base class of everything attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool enabledState;

		/// <summary>
		/// The GameObject this component is attached to.
		/// </summary>
		public GameObject gameObject
		{
			get
			{
				this.CheckAlive();
				return this.go;
			}
		}

		/// <summary>
		/// The Transform of the GameObject this component is attached to.
		/// </summary>
		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		#region Component lookups

		public T GetComponent<T>()
		{
			return this.gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return this.gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return this.gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return this.gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return this.gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		#endregion

		#region Messages

		/// <summary>
		/// Calls OnEnable unless the component is a disabled Behaviour or already enabled.
		/// </summary>
		internal void DoEnable()
		{
			if (!this.enabledState && !this.destroyed && (!(this is Behaviour b) || b.enabledValue))
			{
				this.enabledState = true;
				Messages.Send(this, "OnEnable");
			}
		}

		/// <summary>
		/// Calls OnDisable if OnEnable ran last.
		/// </summary>
		internal void DoDisable()
		{
			if (this.enabledState)
			{
				this.enabledState = false;
				Messages.Send(this, "OnDisable");
			}
		}

		#endregion
	}

	/// <summary>
	/// A component that can be enabled and disabled; only enabled behaviours on active GameObjects get updates.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		/// <summary>
		/// Enabling calls OnEnable and disabling OnDisable, when the GameObject is active in the hierarchy.
		/// </summary>
		public bool enabled
		{
			get { return this.enabledValue; }
			set
			{
				this.enabledValue = value;
				if (!value)
				{
					this.DoDisable();
				}
				else if (this.awoken && this.go != null && this.go.activeInHierarchy)
				{
					this.DoEnable();
				}
			}
		}
	}

	/// <summary>
	/// Base class of scripts; the engine calls their messages by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Logs a message.
		/// </summary>
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
