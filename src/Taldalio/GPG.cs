/*
 * Achievement id strings kept as constants, so callers name a field instead of repeating the
 * literal.
 */
namespace Taldalio
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;
    using System.Security.Cryptography;
    using LitJson;

    using GooglePlayGames;
    using GooglePlayGames.BasicApi;


    public static class GPG
    {
        /// <summary>
        /// Const values are compiled into each caller, so changing one requires rebuilding those
        /// callers.
        /// </summary>
        public const string achievement_test5 = "ACHIEVEMENT_ID_5";
        public const string achievement_test1 = "ACHIEVEMENT_ID_1";
        public const string achievement_test2 = "ACHIEVEMENT_ID_2";
        public const string achievement_test3 = "ACHIEVEMENT_ID_3";
        public const string achievement_test4 = "ACHIEVEMENT_ID_4";
    }
}
