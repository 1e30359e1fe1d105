/*
 * Shared option enums for data sources and leaderboard queries.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to read data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// This is zero, so default(DataSource) allows cached data.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }

    /// <summary>
    /// Which collection of a leaderboard to show.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The leaderboard enums start at 1, so their default value 0 names no member and should
        /// not be passed unset.
        /// </summary>
        Public = 1,
        Social = 2
    }

    /// <summary>
    /// Where to start reading leaderboard scores.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    /// <summary>
    /// The time span of a leaderboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
