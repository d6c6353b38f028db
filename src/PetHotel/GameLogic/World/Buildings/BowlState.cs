namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Fill state of a food or water bowl; the value is the satisfaction (0 to 4) the bowl gives.
	/// </summary>
	public enum BowlState
	{
		Empty = 0,
		Low = 1,
		Half = 2,
		High = 3,
		Full = 4
	}
}
