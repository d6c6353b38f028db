namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Item type.
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// A plain item that uses its own data.
        /// </summary>
        Default,
        /// <summary>
        /// An item that forwards its data to another item.
        /// </summary>
        Reference
    }
}
