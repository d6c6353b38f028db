using UnityEngine;

/// <summary>
/// Specifies a name for a field to be shown in the Inspector.
/// </summary>
public class NameAttribute : PropertyAttribute
{
	public string name;

	/// <summary>
	/// Initializes a new instance of the <see cref="NameAttribute"/> class.
	/// </summary>
	/// <param name="name">name</param>
	public NameAttribute(string name)
	{
		this.name = name;
	}
}
