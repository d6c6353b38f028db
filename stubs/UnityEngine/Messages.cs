// Part of the engine stand-in (not Unity API): calls Unity's messages (Awake, OnEnable, Update, ...) by name,
// private methods and base-class declarations included, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Finds message methods by name once per type and calls them, logging exceptions as the engine does.
	/// </summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// The most derived instance method with the name and at most one parameter, or null.
		/// </summary>
		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found))
			{
				return found;
			}
			for (var t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (var method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length <= 1 && !method.IsGenericMethodDefinition)
					{
						found = method;
						break;
					}
				}
			}
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>
		/// Calls the message on the target if it has it, passing the argument when the method takes one.
		/// Returns whether the target had the method.
		/// </summary>
		internal static bool Send(object target, string name, object argument = null)
		{
			var method = Find(target.GetType(), name);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			catch (ArgumentException ex)
			{
				Debug.LogException(ex);
			}
			return true;
		}
	}
}
