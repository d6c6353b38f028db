using elbeRo.Database;

namespace PetHotel.Platform.IAP
{
    /// <summary>
    /// A database containing the products of the in-app shop.
    /// </summary>
    public sealed class IAPItemDatabase : AbstractDatabase<IAPItemSettings>
    {
    }
}
