/*
 * Holds gameplay and UI constants plus a few mutable static settings shared across the program.
 * The const values are compiled into each place that uses them, so changing one needs a rebuild of
 * that code. The static fields at the end hold runtime state, such as language, sound and
 * vibration toggles, volumes and server settings, that other code reads and overwrites.
 */
using FenneVo;

namespace FenneVo
{
    public static class Define
    {
        public const float ComboDelay = 1.5f;
        public const float HitSlow = 0.1f;

        public const int Charac_MaxDownGauge = 100;
        public const int Charac_MaxSlot = 6;
        public const int Charac_ViewSlot = 3;
        public const int Charac_WidthSlot = 348;
        /// <summary>
        /// Must stay half of Charac_WidthSlot (348 / 2 = 174); it is a separate constant, not
        /// computed from that one.
        /// </summary>
        public const int Charac_HalfWidthSlot = 174;

        public const int InvanSize = 24;
        public const int CostumeInvanSize = 48;
        public const int ActiveSkillMaxLevel = 3;
        public const int PassiveSkillMaxLevel = 10;

        public const string strBodyObj = "BodyCollider";
        public const string strHitObj = "HitCollider";
        public const string strHPBarObj = "HPBar";
        public const string strHPBorderObj = "HPBorder";

        public const float fLobbyScale = 1.3f;

        public const float Criticalmul = 1.3f;

        /// <summary>
        /// Each of these IDs has a distinct value, so give any new one a value that does not
        /// collide with them.
        /// </summary>
        public const int ID_CreateInvincibility = 998;
        public const int ID_DownInvincibility = 999;
        public const int ID_RevivalInvincibility = 1000;
        public const int ID_RevivalKnockback = 1001;
        public const int ID_standBuffEffect = 30000;
        public const int ID_standBuffIcon = 30030;
        public const int ID_MonsterSuperArmor = 30090;
        public const int ID_MonsterSperArmorGauge = 30091;

        public const int AngerPointAttack = 6;
        public const int AngerPointHit = 100;
        public const int AngerPointCounterBuff = 200;

        public const int OnMoreCard_NeedChach = 50;
        public const int CardRuneCashEquip = 30;

        public const int MaxRadePoint = 3;
        public const int MaxBossComPoint = 5;

        public const int PlayPointRechargePeriod = 2;
        public const int LevelPlayPointRecharge = 100;
		public const int CostAutoSkillBuf = 800;
		public const int CostAttackUpBuf = 400;
		public const int CostHpUpBuf = 400;

        public const int Coin_Rating_0 = 1;
        public const int Coin_Rating_1 = 5;
        public const int Coin_Rating_2 = 20;
        public const int Coin_Rating_3 = 20;

		public const int MonsterCardEqipMax = 2;

        public const int ADSPointRechargePeriod = 5;
        public const int RevivalGem = 30;

        /// <summary>
        /// This field is static, not const, and it holds the enum's default value until something
        /// assigns it.
        /// </summary>
        public static LanguageData.Language language;

        /// <summary>
        /// These toggles start false until assigned; pushNotiOn sets the same false default
        /// explicitly.
        /// </summary>
        public static bool musicOn;
        public static bool sfxOn;
        public static bool vibrationOn;
        public static bool pushNotiOn = false;

        public static int TestMode = 0;
        public static string updateUrl = string.Empty;
        public static string strIP = "203.0.113.10";
        public static int PortVerCheck = 25251;
        public static string changeInGameIP = string.Empty;
        public static string bundleUrl = "http://203.0.113.10/testuser/soamobile/";
        public static string bugReportUrl = "http://203.0.113.10";

        public static float musicVolume = 1.0f;
        public static float sfxVolume = 1.0f;
        
        public static float controllerAlpha = 0.47f;
    }
}
