using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Fixed names, resource paths and values that many parts share.
    /// </summary>
    public class CommonDef
    {
        // Static data and resource version files.
        public const string SD_ASSETBUNDLE_CONFIGS_VERSION = "ResVersion.txt";
        public static readonly string[] SD_ASSETBUNDLE_CONFIGS = new string[] { "ResConfig.txt" };
        public const string RES_CLOTH_EXTENSION = ".unity3d";
        public const string s_CATWALKRULE = "CatWalkRule.txt";
        public const string s_USERAGREEMENT = "UserAgreement.txt";
        public const string s_DownloadChargeURL = "http://127.0.0.1/";

        // Frame pacing.
        public const int GAMESETTING_PLAY_VSYNC = 1;
        public const int GAMESETTING_IDLE_VSYNC = 2;

        // Room team flags.
        public const string SPRITE_FLAG_FREE = "flag_free";
        public const string SPRITE_FLAG_RED = "flag_red";
        public const string SPRITE_FLAG_BLUE = "flag_blue";
        public const string SPRITE_FLAG_DISABLED = "flag_disabled";

        public const string TAIWAN_USER_BIND_STATE_NO = "0";

        // Prefabs of the dynamic managers and scene names.
        public const string LOGINUI_PREFAB_RES = "UI/LoginUI";
        public const string LOADINGSTAGE_PREFAB_RES = "UI/LoadingStage";
        public const string LEVELUP_PREFAB_RES = "UI/LevelUp";
        public const string FAIRY_SCENE_NAME = "FairyScene";
        public const string CATWALK_PK_SCENENAME = "CatWalkPKScene";
        public const string CATWALK_MAIN_SCENENAME = "CatWalkMainScene";
        public const string CATWALK_PHOTO_SCENENAME = "CatWalkPhotoScene";

        /// <summary>
        /// Where a role made for later use waits, out of every camera's view.
        /// </summary>
        public static readonly Vector3 RoleHidePos = new Vector3(0f, -1000f, 0f);

        public static readonly Color FRIEND_SIMPLE_ITEM_SELECT = new Color(1f, 0.85f, 0.6f, 1f);
    }
}
