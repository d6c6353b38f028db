using UnityEngine;

/// <summary>
/// A serialize binary formatted attribute.
/// </summary>
public class SerializedBinaryFormattedAttribute : PropertyAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SerializedBinaryFormattedAttribute"/> class.
	/// </summary>
	public SerializedBinaryFormattedAttribute()
	{

	}
}
