using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// The program-wide state of the running session: the main player, the guide NPC, the current
    /// scene and its camera, and the bridge to scene-side logic.
    /// </summary>
    public class CommonLogicData
    {
        public static PlayerBase MainPlayer = null;
        public static PlayerBase NpcPlayer = null;
        public static IUnityLogic UnityLogic = null;
        public static SceneBehaviourBase CurrentSceneBehaviour = null;
        public static Camera CurrentSceneCamera = null;
        public static bool ApplicationPause = false;

        public static uint MainPlayerID
        {
            get
            {
                if (MainPlayer != null && MainPlayer.RoleAttr != null)
                {
                    return MainPlayer.RoleAttr.RoleID;
                }
                return 0;
            }
        }

        public static bool IsMainPlayer(uint roleId)
        {
            return roleId != 0 && roleId == MainPlayerID;
        }

        /// <summary>
        /// Forgets the session's players and scene (logout).
        /// </summary>
        public static void DestroyCommonData()
        {
            MainPlayer = null;
            NpcPlayer = null;
            CurrentSceneBehaviour = null;
            CurrentSceneCamera = null;
        }
    }
}
