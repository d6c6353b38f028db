/*
 * Marker property attribute with no data, used only to tag fields.
 */
using UnityEngine;

namespace elbeRo.Attributes {
public class GuidAttribute : PropertyAttribute
{
	public GuidAttribute() 
	{
	}	
}

}
