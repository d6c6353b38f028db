using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers on <see cref="GameObject"/> that act on an object and its descendants.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Calls action for the object and each descendant, inactive ones included.
	/// </summary>
	public static void ForEach(this GameObject go, Action<GameObject> action)
	{
		foreach (var child in go.transform.GetComponentsInChildren<Transform>(true))
		{
			action(child.gameObject);
		}
	}

	/// <summary>
	/// Sets the layer of the object and, if asked, of all its descendants.
	/// </summary>
	public static void SetLayer(this GameObject go, int layer, bool includeChildren)
	{
		if (includeChildren)
		{
			go.ForEach(g => g.layer = layer);
		}
		else
		{
			go.layer = layer;
		}
	}

	/// <summary>
	/// Switches the colliders, selectables and canvas groups of the object and its descendants on
	/// or off for input.
	/// </summary>
	public static void SetInteractable(this GameObject go, bool interactable)
	{
		foreach (var collider in go.transform.GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = interactable;
		}

		foreach (var selectable in go.transform.GetComponentsInChildren<Selectable>(true))
		{
			selectable.interactable = interactable;
		}

		foreach (var group in go.transform.GetComponentsInChildren<CanvasGroup>(true))
		{
			group.interactable = interactable;
		}
	}
}
