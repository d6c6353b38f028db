using UnityEngine;


namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// The component to use for <see cref="PetHotel.GameLogic.Items.ItemSettings"/>s which represent coins.
    /// The game will use this to identify a coin and to award a coin when this item is collected.
    /// </summary>
    [DisallowMultipleComponent(typeof(CoinComponent))]
    [AddComponentMenu("Coin")]
    public sealed class CoinComponent:AbstractItemComponent
    {
        
    }
}
