using System;
using UnityEngine;

/// <summary>
/// Using this attribute makes unique component actually unique
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited=true)]
public sealed class DisallowMultipleComponent : Attribute
{
	/// <summary>
	/// The component type that may appear only once.
	/// </summary>
	public Type type;
	public DisallowMultipleComponent(Type type)
	{
		this.type = type;
	}
}
