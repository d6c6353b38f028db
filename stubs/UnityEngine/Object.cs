// Stand-in for UnityEngine.Object, the engine's base of every object: instance identity, the "fake null"
// of destroyed objects, Destroy deferred to the end of the frame, and Instantiate copying serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Base class of all objects the engine knows. A destroyed object compares equal to null and converts to false.
	/// </summary>
	public class Object
	{
		[NonSerialized] static int lastInstanceId;
		[NonSerialized] static readonly List<Object> pendingDestroys = new List<Object>();

		[NonSerialized] readonly int instanceId = ++lastInstanceId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal string objectName = "";
		[NonSerialized] HideFlags flags;

		#region Properties

		/// <summary>
		/// The object's name; a component shares the name of its GameObject.
		/// </summary>
		public string name
		{
			get { return this is Component c && c.go != null ? c.go.objectName : this.objectName; }
			set
			{
				if (this is Component c && c.go != null)
				{
					c.go.objectName = value;
				}
				else
				{
					this.objectName = value;
				}
			}
		}

		/// <summary>
		/// Editor visibility and saving flags; kept but without effect outside the editor.
		/// </summary>
		public HideFlags hideFlags
		{
			get { return this.flags; }
			set { this.flags = value; }
		}

		#endregion

		#region Identity

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return this.instanceId;
		}

		public override string ToString()
		{
			return this.name + " (" + this.GetType().FullName + ")";
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !x;
			bool yNull = !y;
			return xNull || yNull ? xNull == yNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		/// <summary>
		/// Every object of the type in the scene that is (or sits on) a GameObject active in the hierarchy, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var result = new List<T>();
			foreach (var go in GameObject.live)
			{
				if (go.activeInHierarchy)
				{
					if (go is T match)
					{
						result.Add(match);
					}
					foreach (var c in go.components)
					{
						if (c is T found)
						{
							result.Add(found);
						}
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Throws the engine's exception for using a destroyed object.
		/// </summary>
		internal void CheckAlive()
		{
			if (this.destroyed)
			{
				throw new MissingReferenceException("The object of type '" + this.GetType().Name + "' has been destroyed but you are still trying to access it.");
			}
		}

		#endregion

		#region Destroy

		/// <summary>
		/// Destroys the object at the end of the current frame. A GameObject takes its components and children with it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj && !pendingDestroys.Contains(obj))
			{
				pendingDestroys.Add(obj);
			}
		}

		/// <summary>
		/// Destroys the object at once, calling OnDisable and OnDestroy.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				go.CollectHierarchy(all);
				foreach (var g in all)
				{
					foreach (var c in g.components.ToArray())
					{
						c.DoDisable();
					}
				}
				foreach (var g in all)
				{
					foreach (var c in g.components.ToArray())
					{
						if (c.awoken && !c.destroyed)
						{
							Messages.Send(c, "OnDestroy");
						}
					}
				}
				foreach (var g in all)
				{
					foreach (var c in g.components)
					{
						c.destroyed = true;
					}
					g.destroyed = true;
					GameObject.live.Remove(g);
				}
				go.transformComponent.Detach();
			}
			else if (obj is Component component)
			{
				if (component is Transform)
				{
					Debug.LogError("Destroying the Transform component of a GameObject is not allowed.");
					return;
				}
				component.DoDisable();
				if (component.awoken)
				{
					Messages.Send(component, "OnDestroy");
				}
				component.destroyed = true;
				component.go.components.Remove(component);
			}
			else
			{
				if (obj is ScriptableObject)
				{
					Messages.Send(obj, "OnDisable");
					Messages.Send(obj, "OnDestroy");
				}
				obj.destroyed = true;
			}
		}

		/// <summary>
		/// Runs the destroys requested during the frame, including those requested while running them.
		/// </summary>
		internal static void FlushDestroys()
		{
			for (int round = 0; pendingDestroys.Count > 0 && round < 100; round++)
			{
				var batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (var obj in batch)
				{
					DestroyImmediate(obj);
				}
			}
		}

		/// <summary>
		/// Forgets destroys that were requested but not run.
		/// </summary>
		internal static void ClearPendingDestroys()
		{
			pendingDestroys.Clear();
		}

		#endregion

		#region Instantiate

		/// <summary>
		/// Clones the object; see <see cref="Instantiate(Object)"/>.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Clones the object with its serialized fields. A GameObject (or a component's GameObject) is cloned with its
		/// hierarchy and components, and references into the cloned hierarchy point to the clones. The clone is named
		/// after the original with "(Clone)"; clones of ScriptableObjects get OnEnable, active GameObject clones Awake and OnEnable.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			var map = new Dictionary<Object, Object>();
			if (original is GameObject || original is Component)
			{
				var source = original as GameObject ?? ((Component)original).go;
				var pairs = new List<Object>();
				var root = CloneTree(source, map, pairs);
				foreach (var src in pairs)
				{
					CopyFields(src, map[src], map, 0);
				}
				root.objectName = source.objectName + "(Clone)";
				if (source.transformComponent.parentTransform != null)
				{
					// The clone sits at the scene root, where the original was in world space.
					root.transformComponent.localPosition = source.transformComponent.position;
					root.transformComponent.localRotation = source.transformComponent.rotation;
					root.transformComponent.localScale = source.transformComponent.lossyScale;
				}
				if (root.activeInHierarchy)
				{
					GameObject.Activate(root);
				}
				return map[original];
			}
			var clone = (Object)CreateRaw(original.GetType());
			map[original] = clone;
			CopyFields(original, clone, map, 0);
			clone.objectName = original.objectName + "(Clone)";
			clone.flags = original.flags;
			if (clone is ScriptableObject)
			{
				Messages.Send(clone, "OnEnable");
			}
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Object> pairs)
		{
			var clone = new GameObject(source.objectName, false);
			clone.activeSelfValue = source.activeSelfValue;
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.flags = source.flags;
			map[source] = clone;
			foreach (var c in source.components)
			{
				var copy = (Component)CreateRaw(c.GetType());
				copy.go = clone;
				clone.components.Add(copy);
				map[c] = copy;
				pairs.Add(c);
			}
			foreach (var child in source.transformComponent.children)
			{
				var childClone = CloneTree(child.go, map, pairs);
				childClone.transformComponent.parentTransform = clone.transformComponent;
				clone.transformComponent.children.Add(childClone.transformComponent);
			}
			return clone;
		}

		static object CreateRaw(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
		}

		static readonly object Skip = new object();

		/// <summary>
		/// Copies the fields the engine serializes: every field of engine types, public and [SerializeField] fields of
		/// project types, none marked [NonSerialized].
		/// </summary>
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (var type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false)
						|| (!engine && (field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))))
					{
						continue;
					}
					var value = CopyValue(field.GetValue(source), map, engine, depth);
					if (value != Skip)
					{
						field.SetValue(target, value);
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool engine, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object obj)
			{
				return map.TryGetValue(obj, out var clone) ? clone : obj;
			}
			var type = value.GetType();
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, engine, depth), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					copy.Add(CopyValue(item, map, engine, depth));
				}
				return copy;
			}
			if (value is Delegate)
			{
				return Skip;
			}
			if (value is IDictionary dictionary)
			{
				if (!engine)
				{
					return Skip;
				}
				var copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in dictionary)
				{
					copy[entry.Key] = CopyValue(entry.Value, map, engine, depth);
				}
				return copy;
			}
			bool serializable = type.Assembly == typeof(Object).Assembly
				|| (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly);
			if (serializable && depth < 10)
			{
				var copy = CreateRaw(type);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return engine ? value : Skip;
		}

		#endregion
	}

	/// <summary>
	/// Editor flags of an object (values as in the engine).
	/// </summary>
	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1,
		NotEditable = 8,
		HideAndDontSave = 61
	}

	/// <summary>
	/// Thrown when a destroyed object is used.
	/// </summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}
}
