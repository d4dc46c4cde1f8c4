namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.Native;
    using GooglePlayGames.Native.PInvoke;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    /// <summary>
    /// Reports progress for an id as a double; the bool callback receives the outcome.
    /// </summary>
    delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// These have no access modifier, so both interfaces are internal to this assembly.
    /// </summary>
    interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Takes a raw native client pointer. The callback gets a status code together with the
        /// stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<BasicApi.CommonStatusCodes, BasicApi.PlayerStats> callback);
    }

    interface TokenClient
    {
        // Gets the email of the currently signed in user.
        string GetEmail();

        // Fetch the email address of the currently signed in user.  This returns nothing, but will later invoke the given callback when the email is ready.
        void GetEmail(Action<BasicApi.CommonStatusCodes, string> callback);

        // Returns the current accesss token for the signed in user, in String format.
        string GetAccessToken();

        // Gets a special token to be used when logging into backend services.  This will invoke the given callback with the token.
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
