using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// The last batch of recommended players, the refreshes left and the refresh cooldown, which
    /// runs down from the moment the batch came.
    /// </summary>
    public class FriendRecommendData
    {
        public static List<PlayerInfo> m_ListPlayerInfos = new List<PlayerInfo>();
        public static byte m_nRefreshChance = 0;

        private static int s_nCDTime = 0;
        private static float s_fCDRecvTime = 0f;

        /// <summary>
        /// Whole seconds left before the next refresh, 0 when it may refresh.
        /// </summary>
        public static int m_nRefreshCDTime
        {
            get
            {
                int left = s_nCDTime - (int)(Time.realtimeSinceStartup - s_fCDRecvTime);
                return left > 0 ? left : 0;
            }
        }

        /// <summary>
        /// Keeps a reply; an error reply keeps the shown players and updates only the counters.
        /// </summary>
        public static void SetRecommendData(bool success, List<PlayerInfo> listPlayer, int cdTime, byte chance)
        {
            if (success && listPlayer != null)
            {
                m_ListPlayerInfos = listPlayer;
            }
            m_nRefreshChance = chance;
            s_nCDTime = cdTime;
            s_fCDRecvTime = Time.realtimeSinceStartup;
        }

        public static void ClearFriendRecommendData()
        {
            m_ListPlayerInfos = new List<PlayerInfo>();
            m_nRefreshChance = 0;
            s_nCDTime = 0;
            s_fCDRecvTime = 0f;
        }
    }
}
