/*
 * Internal interface for a platform client implementation. It builds a platform configuration from
 * the client configuration, creates a token client, fetches player stats for a native API client
 * pointer, and sets the gravity used for popups.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.Native.Cwrapper;
    using GooglePlayGames.Native.PInvoke;
    using C = GooglePlayGames.Native.Cwrapper.JNIUtils;
    using Dispatcher = GooglePlayGames.Native.Cwrapper.Dispatcher;
    using Types = GooglePlayGames.Native.Cwrapper.Types;
    using GooglePlayGames.BasicApi;

    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Results come back asynchronously, as a status code together with the stats.
        /// </summary>
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
