using UnityEngine;

namespace PetHotel.GameLogic.Quests.Tokens
{
    /// <summary>
    /// Base for token assets that live inside a quest asset, like its goals.
    /// </summary>
    public abstract class AbstractToken : ScriptableObject
    {
    }
}
