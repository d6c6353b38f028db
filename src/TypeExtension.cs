using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Reflection helpers on <see cref="Type"/>.
/// </summary>
public static class TypeExtension
{
	/// <summary>
	/// Finds the method with the given name and parameter types, or null.
	/// </summary>
	public static MethodInfo GetMethod(this Type type, string name, BindingFlags flags, Type[] argTypes)
	{
		return type.GetMethod(name, flags, null, argTypes, null);
	}

	/// <summary>
	/// Binds the method named like the delegate's signature to target (null for a static method).
	/// Returns null when there is no such method or it cannot be bound.
	/// </summary>
	public static T CreateMethodDelegate<T>(this Type type, object target, string name, BindingFlags flags) where T : Delegate
	{
		var argTypes = typeof(T).GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).ToArray();
		var method = type.GetMethod(name, flags, null, argTypes, null);
		return method == null ? null : Delegate.CreateDelegate(typeof(T), target, method, false) as T;
	}

	/// <summary>
	/// Returns the fields of the type and its base types, private ones of the bases included,
	/// whose type is assignable to T.
	/// </summary>
	public static FieldInfo[] GetAllFields<T>(this Type type, BindingFlags flags)
	{
		var fields = new List<FieldInfo>();
		for (; type != null; type = type.BaseType)
		{
			fields.AddRange(type.GetFields(flags | BindingFlags.DeclaredOnly).Where(f => typeof(T).IsAssignableFrom(f.FieldType)));
		}

		return fields.ToArray();
	}
}
