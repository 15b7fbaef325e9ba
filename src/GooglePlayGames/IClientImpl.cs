/*
 * Internal seams between the games client and the platform. IClientImpl builds the platform
 * configuration, creates a TokenClient, loads player stats and positions popups. TokenClient
 * collects the sign-in options through its Set and Add methods, and FetchTokens then obtains the
 * email, auth code and id token that its getters return. ReportProgress is the shape of an
 * achievement progress report.
 */
namespace GooglePlayGames
{
    using System;
    using Com.Google.Android.Gms.Common.Api;
    using GooglePlayGames.Native.PInvoke;
    using GooglePlayGames.BasicApi;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        
        TokenClient CreateTokenClient(bool reset);
        
        /// <summary>
        /// Takes a raw native API client pointer rather than a managed client, and returns nothing;
        /// the outcome arrives only through the callback, as a status code paired with the stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
        
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }

    /// <summary>
    /// The callback receives a single success flag for the report of progress against the given id.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
    
    internal interface TokenClient
    {
        string GetEmail();
        
        string GetAuthCode();
        
        string GetIdToken();
        
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
        
        void Signout();
        
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        
        void SetRequestEmail(bool flag);
        
        void SetRequestIdToken(bool flag);
        
        void SetWebClientId(string webClientId);
        
        void SetAccountName(string accountName);
        
        void AddOauthScopes(string[] scopes);
        
        void SetHidePopups(bool flag);
        
        bool NeedsToRun();
        
        /// <summary>
        /// The callback receives an int status rather than the tokens; read them afterwards through
        /// GetEmail, GetAuthCode and GetIdToken.
        /// </summary>
        void FetchTokens(Action<int> callback);
    }
}
