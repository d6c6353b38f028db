/*
 * Marker property attribute with no settings, used only to tag fields.
 */
using UnityEngine;

public class EnumFlagMaskAttribute : PropertyAttribute
{
	public EnumFlagMaskAttribute() 
	{
		
	}
}
