/*
 * Caches the player's local preferences in one lazily built instance exposed through static
 * properties, loaded once from PlayerSetting.ini in the configuration folder. InitPlayerSetting
 * must set that folder before the first property access, because that access loads the file and
 * copies every key into fields, turning integer flags into booleans. Getters return the cached
 * fields. Setters compare against the cached value and, only on a change, update the field and
 * write 1, 0 or the number into the in-memory ini data under the section and key it was loaded
 * from.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Setting
{
    public class PlayerSetting
    {
        /// <summary>
        /// Created by the playersetting getter and null until a property is first used.
        /// </summary>
        private static PlayerSetting s_PlayerSetting = null;
        private XQIni m_PlayerData = new XQIni();
        private bool m_bRemeberPwd = false;
        private bool m_ShowFriends = true;
        private bool m_ShowStrangers = true;
        private bool m_ShowMen = true;
        private bool m_ShowWomen = true;
        private bool m_ShowChatPhoto = true; 
        private bool m_bFixedCamera = false;
        private bool m_bEmptyScene = false;
        private bool m_bGuideRadio = false;
        private bool m_bHideEffect = false;
        private bool m_bMoneyFirst = false;
        private bool m_bUseVSync = false;
        private bool m_bMusicGuide = false;
        private int m_nRhythmAdjustRound = 0;
        private int m_nClothEffectLevel = 0;
        private bool m_bChangeModeGuide = false;
        private bool m_ShowWorldMapSpecialEffect = false;
        private bool m_OpenWorldMapGyro = false;
        private int m_LastServerID = 0;
        private byte m_nAutoDownLoadNetWorkSetting = 0;

        private bool m_bHideLightEffect = false;

        private static Dictionary<byte, bool> m_FunctionIsNewDic = new Dictionary<byte, bool>();

        private static string s_ConfDir = string.Empty;

        public static Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte, int>();

        public PlayerSetting()
        {
        }

        /// <summary>
        /// Loads the ini the first time it is needed. Because the instance is then cached, changing
        /// s_ConfDir afterwards has no effect on it.
        /// </summary>
        private static PlayerSetting playersetting
        {
            get
            {
                if (s_PlayerSetting == null)
                {
                    s_PlayerSetting = new PlayerSetting();
                    s_PlayerSetting.m_PlayerData.LoadIni(s_ConfDir + "PlayerSetting.ini", true, false);
                    // Boolean keys are read as integers: 0 gives false and any other value gives
                    // true. The third argument is the default, so RemeberPwd, MoneyFirst,
                    // UseVSync, both guide flags, the four LBS filters, ChatPhoto and LightEffect
                    // start true, while the stage and world-map flags start false.
                    s_PlayerSetting.m_bRemeberPwd = s_PlayerSetting.m_PlayerData.GetInt("Login", "RemeberPwd", 1) == 0 ? false : true;
                    s_PlayerSetting.m_bEmptyScene = s_PlayerSetting.m_PlayerData.GetInt("StageScene", "EmptyScene", 0) == 0 ? false : true;
                    s_PlayerSetting.m_bFixedCamera = s_PlayerSetting.m_PlayerData.GetInt("StageScene", "FixCamera", 0) == 0 ? false : true;
                    s_PlayerSetting.m_bGuideRadio = s_PlayerSetting.m_PlayerData.GetInt("StageScene", "GuideRadio", 0) == 0 ? false : true;
                    s_PlayerSetting.m_bHideEffect = s_PlayerSetting.m_PlayerData.GetInt("StageScene", "HideEffect", 0) == 0 ? false : true;
                    s_PlayerSetting.m_bMoneyFirst = s_PlayerSetting.m_PlayerData.GetInt("Mall", "MoneyFirst", 1) == 0 ? false : true;
                    s_PlayerSetting.m_bUseVSync = s_PlayerSetting.m_PlayerData.GetInt("VSync", "UseVSync", 1) == 0 ? false : true;
                    s_PlayerSetting.m_bMusicGuide = s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "MusicGuide", 1) == 0 ? false : true;
                    s_PlayerSetting.m_bChangeModeGuide = s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "ChangeModeGuide", 1) == 0 ? false : true;
                    // Numeric settings are kept exactly as read, with defaults of 2 for
                    // AdjustRound and 100 for EffectLevel. Neither value is range-checked.
                    s_PlayerSetting.m_nRhythmAdjustRound = s_PlayerSetting.m_PlayerData.GetInt("RhythmMode", "AdjustRound", 2);
                    s_PlayerSetting.m_nClothEffectLevel = s_PlayerSetting.m_PlayerData.GetInt("ClothEffectLevel", "EffectLevel", 100);
                    s_PlayerSetting.m_ShowFriends = s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowFriends", 1) == 0 ? false : true;
                    s_PlayerSetting.m_ShowStrangers = s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowStrangers", 1) == 0 ? false : true;
                    s_PlayerSetting.m_ShowMen = s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowMen", 1) == 0 ? false : true;
                    s_PlayerSetting.m_ShowWomen = s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowWomen", 1) == 0 ? false : true;
                    s_PlayerSetting.m_ShowWorldMapSpecialEffect = s_PlayerSetting.m_PlayerData.GetInt("WorldMap", "SpecialEffect",0) == 0 ? false : true;
                    s_PlayerSetting.m_OpenWorldMapGyro = s_PlayerSetting.m_PlayerData.GetInt("WorldMap", "Gyro", 0) == 0 ? false : true;
                    // The key is spelled LastSeverID both here and in the LastServerID setter, so
                    // reads and writes use the same entry.
                    s_PlayerSetting.m_LastServerID = s_PlayerSetting.m_PlayerData.GetInt("ServerCache", "LastSeverID", 0);
                    // The byte cast keeps only the low 8 bits; for example, a stored 300 becomes
                    // 44.
                    s_PlayerSetting.m_nAutoDownLoadNetWorkSetting = (byte)s_PlayerSetting.m_PlayerData.GetInt("DownLoad", "AutoDownLoadSetting", 0);
                    // Unlike the other flags, only exactly 1 counts as true here, so a stored 2
                    // reads as false. The setter writes only 1 or 0.
                    s_PlayerSetting.m_ShowChatPhoto = s_PlayerSetting.m_PlayerData.GetInt("DownLoad", "ChatPhoto", 1) == 1;
                    // Loaded into m_bHideLightEffect, which ShowLightEffect returns and sets
                    // directly: a stored 0 gives false and anything else gives true.
                    s_PlayerSetting.m_bHideLightEffect = s_PlayerSetting.m_PlayerData.GetInt("ClothLightEffect", "LightEffect", 1) == 0 ? false : true;
                }
                return s_PlayerSetting;
            }
        }

        #region 通用
        /// <summary>
        /// A session-only map held outside the ini: it is neither loaded nor written here, and the
        /// setter swaps in a whole new dictionary.
        /// </summary>
        public static Dictionary<byte, bool> FunctionIsNewDic
        {
            get { return PlayerSetting.m_FunctionIsNewDic; }
            set { PlayerSetting.m_FunctionIsNewDic = value; }
        }

        /// <summary>
        /// Only records the folder prefix. The file name is appended directly, so a folder given as
        /// conf/ yields conf/PlayerSetting.ini.
        /// </summary>
        public static void InitPlayerSetting(string confDir)
        {
            s_ConfDir = confDir;
        }
        #endregion

        #region 登录
        public static bool RemeberPwd
        {
            set
            {
                // Reading playersetting here forces the load, so s_PlayerSetting is non-null when
                // SetInt runs below. An unchanged value writes nothing.
                if (PlayerSetting.playersetting.m_bRemeberPwd != value)
                {
                    PlayerSetting.playersetting.m_bRemeberPwd = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("Login", "RemeberPwd", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bRemeberPwd;
            }
        }
        #endregion

        #region 聊天列表人物
        public static bool ShowChatPhoto
        {
            get { return PlayerSetting.playersetting.m_ShowChatPhoto; }
            set
            {
                if (PlayerSetting.playersetting.m_ShowChatPhoto != value)
                {
                    PlayerSetting.playersetting.m_ShowChatPhoto = value;
                    // Writes 1 or 0, which matches the == 1 test used when loading.
                    if (value)
                        s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "ChatPhoto", 1);
                    else s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "ChatPhoto", 0);
                }
            }
        }
        #endregion

        #region 舞台场景
        /// <summary>
        /// The ini key is FixCamera, not the property name, and the loader reads that same key.
        /// </summary>
        public static bool FixedCamera
        {
            set
            {
                if (PlayerSetting.playersetting.m_bFixedCamera != value)
                {
                    PlayerSetting.playersetting.m_bFixedCamera = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("StageScene", "FixCamera", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bFixedCamera;
            }
        }

        /// <summary>
        /// Stored under StageScene/EmptyScene and loaded as false unless the key is nonzero.
        /// </summary>
        public static bool EmptyScene
        {
            set
            {
                if (PlayerSetting.playersetting.m_bEmptyScene != value)
                {
                    PlayerSetting.playersetting.m_bEmptyScene = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("StageScene", "EmptyScene", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bEmptyScene;
            }
        }

        /// <summary>
        /// Shares the StageScene section with the camera and scene flags but has its own key,
        /// GuideRadio.
        /// </summary>
        public static bool GuideRadio
        {
            set
            {
                if (PlayerSetting.playersetting.m_bGuideRadio != value)
                {
                    PlayerSetting.playersetting.m_bGuideRadio = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("StageScene", "GuideRadio", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bGuideRadio;
            }
        }

        /// <summary>
        /// Loaded with a default of 0, so effects are not hidden until this is set to true.
        /// </summary>
        public static bool HideEffect
        {
            set
            {
                if (PlayerSetting.playersetting.m_bHideEffect != value)
                {
                    PlayerSetting.playersetting.m_bHideEffect = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("StageScene", "HideEffect", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bHideEffect;
            }
        }
        #endregion

        #region 商城
        /// <summary>
        /// A Mall section flag; its load default of 1 makes it true when the key is absent.
        /// </summary>
        public static bool MoneyFirst
        {
            set
            {
                if (PlayerSetting.playersetting.m_bMoneyFirst != value)
                {
                    PlayerSetting.playersetting.m_bMoneyFirst = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("Mall", "MoneyFirst", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bMoneyFirst;
            }
        }
        #endregion

        #region 游戏（操作设置）
        /// <summary>
        /// GameSetting.VSyncCount reads this flag. Changing it here does not reapply vsync, so the
        /// new value matters only the next time VSyncCount is set.
        /// </summary>
        public static bool UseVSync
        {
            set
            {
                if (PlayerSetting.playersetting.m_bUseVSync != value)
                {
                    PlayerSetting.playersetting.m_bUseVSync = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("VSync", "UseVSync", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bUseVSync;
            }
        }
        #endregion

        #region 游戏（引导设置）
        /// <summary>
        /// The guide flags start true by default and are cleared by writing 0 under NewGuide.
        /// </summary>
        public static bool MusicGuide
        {
            set
            {
                if (PlayerSetting.playersetting.m_bMusicGuide != value)
                {
                    PlayerSetting.playersetting.m_bMusicGuide = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "MusicGuide", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bMusicGuide;
            }
        }

        /// <summary>
        /// Read-only: the value comes only from RhythmMode/AdjustRound in the file, with a default
        /// of 2.
        /// </summary>
        public static int RhythmMode_AdjustRound
        {
            get
            {
                return PlayerSetting.playersetting.m_nRhythmAdjustRound;
            }
        }
        #endregion

        #region 游戏（换装特效等级设置）
        /// <summary>
        /// Any int is accepted and written as is, with no clamping.
        /// </summary>
        public static int ClothEffectLevel
        {
            get
            {
                return PlayerSetting.playersetting.m_nClothEffectLevel;
            }
            set
            {
                if (PlayerSetting.playersetting.m_nClothEffectLevel != value)
                {
                    PlayerSetting.playersetting.m_nClothEffectLevel = value;
                    s_PlayerSetting.m_PlayerData.SetInt("ClothEffectLevel", "EffectLevel", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shares the NewGuide section with MusicGuide, each under its own key.
        /// </summary>
        public static bool ChangeModeGuide
        {
            set
            {
                if (PlayerSetting.playersetting.m_bChangeModeGuide != value)
                {
                    PlayerSetting.playersetting.m_bChangeModeGuide = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "ChangeModeGuide", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bChangeModeGuide;
            }
        }

        #region 附近
        /// <summary>
        /// The four LBS flags are independent filters. Each loads as true by default and is written
        /// as 1 or 0 only when it changes.
        /// </summary>
        public static bool ShowFriends
        {
            set
            {
                if (PlayerSetting.playersetting.m_ShowFriends != value)
                {
                    PlayerSetting.playersetting.m_ShowFriends = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowFriends", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_ShowFriends;
            }
        }

        public static bool ShowStrangers
        {
            set
            {
                if (PlayerSetting.playersetting.m_ShowStrangers != value)
                {
                    PlayerSetting.playersetting.m_ShowStrangers = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowStrangers", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_ShowStrangers;
            }
        }

        public static bool ShowMen
        {
            set
            {
                if (PlayerSetting.playersetting.m_ShowMen != value)
                {
                    PlayerSetting.playersetting.m_ShowMen = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowMen", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_ShowMen;
            }
        }

        public static bool ShowWomen
        {
            set
            {
                if (PlayerSetting.playersetting.m_ShowWomen != value)
                {
                    PlayerSetting.playersetting.m_ShowWomen = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowWomen", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_ShowWomen;
            }
        }
        #endregion

        /// <summary>
        /// Defaults to false on load, and changes are written to WorldMap/SpecialEffect.
        /// </summary>
        public static bool ShowWorldMapSpecialEffect
        {
            set
            {
                if (PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect != value)
                {
                    PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("WorldMap", "SpecialEffect", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_ShowWorldMapSpecialEffect;
            }
        }

        /// <summary>
        /// Written as the raw int, so 0, the load default, is stored like any other id.
        /// </summary>
        public static int LastServerID
        {
            get
            {
                return PlayerSetting.playersetting.m_LastServerID;
            }
            set
            {
                if (PlayerSetting.playersetting.m_LastServerID != value)
                {
                    PlayerSetting.playersetting.m_LastServerID = value;
                    s_PlayerSetting.m_PlayerData.SetInt("ServerCache", "LastSeverID", value);
                }
            }
        }

        /// <summary>
        /// The WorldMap/Gyro flag, false by default; unchanged values are not written.
        /// </summary>
        public static bool OpenWorldMapGyro
        {
            set
            {
                if (PlayerSetting.playersetting.m_OpenWorldMapGyro != value)
                {
                    PlayerSetting.playersetting.m_OpenWorldMapGyro = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("WorldMap", "Gyro", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_OpenWorldMapGyro;
            }
        }

        /// <summary>
        /// The setter stores the byte widened to int, so values written here stay within 0 to 255
        /// and come back unchanged through the byte cast on the next load.
        /// </summary>
        public static byte AutoDownLoadNetWorkSetting
        {
            get
            {
                return PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting;
            }
            set
            {
                if (PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting != value)
                {
                    PlayerSetting.playersetting.m_nAutoDownLoadNetWorkSetting = value;
                    s_PlayerSetting.m_PlayerData.SetInt("DownLoad", "AutoDownLoadSetting", value);
                }
            }
        }
        /// <summary>
        /// Get and set go straight to the flag loaded from ClothLightEffect/LightEffect: true
        /// writes 1 and false writes 0.
        /// </summary>
        public static bool ShowLightEffect
        {
            set
            {
                if (PlayerSetting.playersetting.m_bHideLightEffect != value)
                {
                    PlayerSetting.playersetting.m_bHideLightEffect = value;
                    int temp = value ? 1 : 0;
                    s_PlayerSetting.m_PlayerData.SetInt("ClothLightEffect", "LightEffect", temp);
                }
            }
            get
            {
                return PlayerSetting.playersetting.m_bHideLightEffect;
            }
        }

    }
}
