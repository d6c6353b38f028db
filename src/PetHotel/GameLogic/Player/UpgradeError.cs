namespace PetHotel.GameLogic.Player
{
    /// <summary>
    /// Why an upgrade of a building cannot be bought, or None when it can.
    /// </summary>
    public enum UpgradeError
    {
        None,
        BuildingLocked,
        AlreadyUnlocked,
        PreviousUpgradeLocked,
        NotEnoughCredits
    }
}
