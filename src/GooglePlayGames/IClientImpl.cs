/*
 * Internal contracts for a platform client that builds the native platform configuration and a
 * token client. The token client supplies the account email, an access token and, through a
 * callback, an ID token.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }

    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        void GetIdToken (string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
