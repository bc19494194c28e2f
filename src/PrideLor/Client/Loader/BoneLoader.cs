using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Holds the player skeleton ("Bone/player_bone" through the engine's Resources), loaded on first
    /// use and kept for the whole run; each player body clones it.
    /// </summary>
    public class BoneLoader
    {
        private const string PLAYER_BONE = "Bone/player_bone";

        private static GameObject s_PlayerBone = null;

        public static GameObject GetPlayerBone()
        {
            if (s_PlayerBone == null)
            {
                s_PlayerBone = Resources.Load<GameObject>(PLAYER_BONE);
            }
            return s_PlayerBone;
        }
    }
}
