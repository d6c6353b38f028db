// Stand-in for UnityEngine.GameObject: an object in the scene holding a Transform and components, with the
// engine's activation rules (Awake, OnEnable and OnDisable over the hierarchy) and SendMessage by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Options of <see cref="GameObject.SendMessage(string, object, SendMessageOptions)"/>.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	/// <summary>
	/// An object in the scene: a Transform plus components.
	/// </summary>
	public sealed class GameObject : Object
	{
		/// <summary>
		/// Every live GameObject in creation order; the frame loop walks it.
		/// </summary>
		internal static readonly List<GameObject> live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		/// <summary>
		/// Creates an active GameObject with a Transform at the root of the scene.
		/// </summary>
		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool withTransform)
		{
			this.objectName = name;
			if (withTransform)
			{
				this.components.Add(new Transform { go = this, awoken = true, enabledState = true });
			}
			live.Add(this);
		}

		#region Properties

		internal Transform transformComponent
		{
			get { return (Transform)this.components[0]; }
		}

		public Transform transform
		{
			get
			{
				this.CheckAlive();
				return this.transformComponent;
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return this.activeSelfValue; }
		}

		/// <summary>
		/// True when this object and all its parents are active.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				var parent = this.transformComponent.parentTransform;
				return this.activeSelfValue && !this.destroyed && (parent == null || parent.go.activeInHierarchy);
			}
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		#endregion

		#region Activation

		/// <summary>
		/// Activates or deactivates the object; OnEnable or OnDisable runs over the part of the hierarchy whose
		/// active state changes, with Awake first for components that were never active.
		/// </summary>
		public void SetActive(bool value)
		{
			this.CheckAlive();
			if (this.activeSelfValue == value)
			{
				return;
			}
			bool was = this.activeInHierarchy;
			this.activeSelfValue = value;
			HierarchyChanged(this, was);
		}

		/// <summary>
		/// Runs activation or deactivation when the object's active-in-hierarchy state differs from what it was.
		/// </summary>
		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
			{
				Activate(go);
			}
			else if (!now && wasActive)
			{
				Deactivate(go);
			}
		}

		/// <summary>
		/// Calls Awake (first time only) and OnEnable on the components of an object that became active, then on its active children.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!go.activeInHierarchy || c.destroyed)
				{
					continue;
				}
				if (!c.awoken)
				{
					c.awoken = true;
					Messages.Send(c, "Awake");
				}
				if (go.activeInHierarchy)
				{
					c.DoEnable();
				}
			}
			foreach (var child in go.transformComponent.children.ToArray())
			{
				if (child.go.activeInHierarchy)
				{
					Activate(child.go);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				c.DoDisable();
			}
			foreach (var child in go.transformComponent.children.ToArray())
			{
				if (child.go.activeSelfValue)
				{
					Deactivate(child.go);
				}
			}
		}

		/// <summary>
		/// Adds this object and all its descendants to the list, parents first.
		/// </summary>
		internal void CollectHierarchy(List<GameObject> result)
		{
			result.Add(this);
			foreach (var child in this.transformComponent.children)
			{
				child.go.CollectHierarchy(result);
			}
		}

		#endregion

		#region Components

		/// <summary>
		/// Adds a component; on an object active in the hierarchy its Awake runs, then OnEnable.
		/// Adding a RectTransform replaces the plain Transform.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			this.CheckAlive();
			if (componentType == typeof(Transform) || (componentType == typeof(RectTransform) && this.transformComponent is RectTransform))
			{
				return this.transformComponent;
			}
			if (componentType == typeof(RectTransform))
			{
				var rect = new RectTransform { go = this, awoken = true, enabledState = true };
				rect.ReplaceTransform(this.transformComponent);
				this.components[0] = rect;
				return rect;
			}
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.go = this;
			this.components.Add(component);
			if (this.activeInHierarchy)
			{
				component.awoken = true;
				Messages.Send(component, "Awake");
				if (this.activeInHierarchy)
				{
					component.DoEnable();
				}
			}
			return component;
		}

		/// <summary>
		/// The first component of type T (a class or an interface) on this object, or null.
		/// </summary>
		public T GetComponent<T>()
		{
			this.CheckAlive();
			foreach (var c in this.components)
			{
				if (c is T match)
				{
					return match;
				}
			}
			return default(T);
		}

		/// <summary>
		/// The first match on this object or its descendants, depth first, self first; only active objects count.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			return this.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = this.GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>
		/// All matches on this object and its descendants, self first; inactive objects only when asked.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			this.CheckAlive();
			var objects = new List<GameObject>();
			this.CollectHierarchy(objects);
			var result = new List<T>();
			foreach (var go in objects)
			{
				if (includeInactive || go.activeInHierarchy)
				{
					foreach (var c in go.components)
					{
						if (c is T match)
						{
							result.Add(match);
						}
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// The first match on this object or its ancestors, nearest first; only active objects count.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = this.transform; t != null; t = t.parentTransform)
			{
				if (t.go.activeInHierarchy)
				{
					var match = t.go.GetComponent<T>();
					if (match != null)
					{
						return match;
					}
				}
			}
			return default(T);
		}

		#endregion

		#region Messages

		/// <summary>
		/// Calls the method of that name (private or inherited, with no parameter or one) on every component of
		/// an active object. RequireReceiver logs an error when no component has it.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			this.CheckAlive();
			bool received = false;
			if (this.activeInHierarchy)
			{
				foreach (var c in this.components.ToArray())
				{
					received |= Messages.Send(c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		#endregion
	}
}
