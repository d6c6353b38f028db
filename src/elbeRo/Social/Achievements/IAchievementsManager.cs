namespace elbeRo.Social.Achievements
{
	/// <summary>
	/// The game's achievements manager, which owns a social platform manager.
	/// </summary>
	public interface IAchievementsManager
	{
	}
}
