namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// An object inside an enclosure that accepts dragged objects and highlights itself while a
	/// drag could end on it.
	/// </summary>
	public interface IEnclosureDragTarget
	{
		DragTargetType DragTarget { get; }

		void ShowHighlight(bool show);
	}
}
