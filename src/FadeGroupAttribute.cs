/*
 * Property attribute holding another property's name and a bool, both stored exactly as passed.
 */
using UnityEngine;


public class FadeGroupAttribute : PropertyAttribute
{

	public string targetProperty;
	public bool targetValue;
	
	public FadeGroupAttribute(string targetProperty, bool targetValue)
	{
		this.targetProperty = targetProperty;
		this.targetValue = targetValue;
	}
}
