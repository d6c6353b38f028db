using elbeRo.Database;


namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// A database containing <c>ItemSettings</c>.
    /// </summary>
    public sealed class ItemDatabase:AbstractDatabase<ItemSettings>
    {
        
    }
}
