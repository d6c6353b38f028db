/*
 * Property attribute with four read-only list switches; each defaults to true, so the bare
 * attribute turns all on and named arguments turn single ones off.
 */
using UnityEngine;

public class ReorderableListAttribute : PropertyAttribute
{
	public readonly bool draggable;
	public readonly bool displayHeader;
	public readonly bool displayAddButton;
	public readonly bool displayRemoveButton;

	public ReorderableListAttribute(
		bool draggable = true,
		bool displayHeader = true,
		bool displayAddButton = true,
		bool displayRemoveButton = true)
	{
		this.draggable = draggable;
		this.displayHeader = displayHeader;
		this.displayAddButton = displayAddButton;
		this.displayRemoveButton = displayRemoveButton;
	}
}
