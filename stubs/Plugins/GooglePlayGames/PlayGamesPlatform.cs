// Stand-in for the Google Play Games plug-in's PlayGamesPlatform: signs in one local player whose id and name are settings.
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        /// <summary>
        /// The player that sign-in signs in; the player program sets these from its command line.
        /// The token, auth code and email answers are made from the id.
        /// </summary>
        public static string LocalPlayerId = "local-player";
        public static string LocalPlayerName = "Player";

        static PlayGamesPlatform sInstance;
        readonly PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new PlayGamesPlatform();
                return sInstance;
            }
        }

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        public void Authenticate(Action<bool, string> callback)
        {
            mLocalUser.Authenticate(success => callback(success, success ? "Success" : "Failed"));
        }

        public void SignOut()
        {
            mLocalUser.SignOut();
        }

        public string GetUserId()
        {
            return mLocalUser.id;
        }

        public string GetUserDisplayName()
        {
            return mLocalUser.userName;
        }

        public void GetUserEmail(Action<CommonStatusCodes, string> callback)
        {
            Answer(callback, LocalPlayerId + "@localhost");
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
        {
            Answer(callback, LocalPlayerId);
        }

        public string GetAccessToken()
        {
            return mLocalUser.authenticated ? LocalPlayerId : null;
        }

        void Answer(Action<CommonStatusCodes, string> callback, string value)
        {
            if (mLocalUser.authenticated)
                callback(CommonStatusCodes.Success, value);
            else
                callback(CommonStatusCodes.SignInRequired, null);
        }
    }

    /// <summary>
    /// The local player: signed in after Authenticate until SignOut; id and name read the settings.
    /// </summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        bool mAuthenticated;

        public bool authenticated
        {
            get { return mAuthenticated; }
        }

        public string id
        {
            get { return mAuthenticated ? PlayGamesPlatform.LocalPlayerId : string.Empty; }
        }

        public string userName
        {
            get { return mAuthenticated ? PlayGamesPlatform.LocalPlayerName : string.Empty; }
        }

        public void Authenticate(Action<bool> callback)
        {
            mAuthenticated = true;
            callback(true);
        }

        public void SignOut()
        {
            mAuthenticated = false;
        }
    }
}
