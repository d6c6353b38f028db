namespace elbeRo.Social
{
	/// <summary>
	/// A challenge between players (an achievement or a leaderboard challenge).
	/// </summary>
	public interface IChallenge
	{
	}
}
