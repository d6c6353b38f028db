using System;
using UnityEngine;

namespace elbeRo.Attributes {
/// <summary>
/// An attribute that associates a quality setting with a class.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class QualitySettingAttribute : Attribute
{
	/// <summary>
	/// A class may carry several of these, one per quality key.
	/// </summary>
	private Type type;
	private string key;
	private object defaultValue;

	/// <summary>
	/// Initializes a new instance of the <see cref="elbeRo.Attributes.QualitySettingAttribute"/> class.
	/// </summary>
	public QualitySettingAttribute()
	{
	}

	/// <summary>
	/// Gets or sets the key.
	/// </summary>
	/// <value>
	/// The key.
	/// </value>
	public string Key
	{
		get { return this.key; }
		set { this.key = value; }
	}

	/// <summary>
	/// Gets or sets the default value.
	/// </summary>
	/// <value>
	/// The default value.
	/// </value>
	public object DefaultValue
	{
		get { return this.defaultValue; }
		set { this.defaultValue = value; }
	}

	/// <summary>
	/// Gets or sets the type.
	/// </summary>
	/// <value>
	/// The type.
	/// </value>
	public Type Type
	{
		get { return this.type; }
		set { this.type = value; }
	}
}
}
