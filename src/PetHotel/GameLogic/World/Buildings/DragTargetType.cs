namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// What a dragged object may be dropped on inside an enclosure.
	/// </summary>
	public enum DragTargetType
	{
		Enclosure
	}
}
