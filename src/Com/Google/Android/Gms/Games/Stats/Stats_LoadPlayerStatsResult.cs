/*
 * The result of a player-stats load: it inherits getStatus from Result and adds getPlayerStats, so
 * a handler checks the status first and then reads the stats snapshot, reloading when that
 * snapshot is stale.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    using Result = global::Com.Google.Android.Gms.Common.Api.Result;

    /// <summary>Result to use for Stats.loadPlayerStats(GoogleApiClient, bool) calls.</summary>
    /// <remarks>
    /// <para>Result to use for Stats.loadPlayerStats(GoogleApiClient, bool)} calls. This should be used in code expecting an instance of a PlayerStats object. The Stats.PlayerStats object is immutable, however the snapshot of a player's stats may become stale. In this case they can be reloaded by issuing a new Stats.loadPlayerStats(GoogleApiClient, bool)} call.</para>
    /// </remarks>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
