/*
 * The internal seam between the Play Games client and its native backend: it builds the platform
 * configuration and the token client, fetches player stats through a raw native API client pointer
 * with a status-code callback, and sets popup gravity. Callers need a valid IntPtr for the stats
 * and gravity calls.
 */
namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;
    using Stats = Com.Google.Android.Gms.Games.Stats;


    /// <summary>
    /// A Client implementation class that is expected to be the only thing
    /// accessing the native Play Games DLL entrypoints.  It is intentionally
    /// separate so that it doesn't get modified accidentally, and so that it
    /// can be mapped to a different backend (test) implementation more easily.
    /// </summary>
    internal interface IClientImpl

    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(
            IntPtr apiClientPtr,Action<CommonStatusCodes, BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
