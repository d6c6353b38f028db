namespace PetHotel.Events.Player
{
    /// <summary>
    /// Sent when the local player's record has been loaded or created.
    /// </summary>
    public class PlayerInitializedEvent
    {
    }
}
