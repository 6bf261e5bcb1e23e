namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A collection of Leaderboards.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Represents the public leaderboard for this game.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Represents the social leaderboards for this game.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily time span.
        /// </summary>
        Daily = 0x01,

        /// <summary>
        /// Weekly time span.
        /// </summary>
        Weekly = 0x02,

        /// <summary>
        /// AllTime time span.
        /// </summary>
        AllTime = 0x03
    }

    /// <summary>
    /// Leaderboard start. This is a hint used when loading
    /// leaderboard scores.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Load scores starting at the top leaderboard score.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Load scores starting with the player's rank.
        /// </summary>
        PlayerCentered = 2,
    }
}
