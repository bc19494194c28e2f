using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.VIP
{
    /// <summary>
    /// The user-centre VIP levels of the main player, kept from the server's answers for the
    /// UC VIP reward window.
    /// </summary>
    public class UCVIPData
    {
        private static UCVIPData s_Instance = null;

        private SortedDictionary<int, UCVIPInfo> m_CacheDic = new SortedDictionary<int, UCVIPInfo>();

        public static UCVIPData getInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new UCVIPData();
            }
            return s_Instance;
        }

        // The level the platform reported for the player.
        public int UCVIPLevel { get; set; }

        public SortedDictionary<int, UCVIPInfo> UCVIPCacheDic
        {
            get { return m_CacheDic; }
        }

        public UCVIPInfo GetUCVIPInfo(int level)
        {
            UCVIPInfo info = null;
            m_CacheDic.TryGetValue(level, out info);
            return info;
        }

        /// <summary>
        /// Keeps the reward state of each level the server listed; levels not listed are dropped.
        /// </summary>
        public void SetStatus(Dictionary<int, UCVIPRewardStatus> statusDic)
        {
            SortedDictionary<int, UCVIPInfo> newDic = new SortedDictionary<int, UCVIPInfo>();
            foreach (KeyValuePair<int, UCVIPRewardStatus> pair in statusDic)
            {
                UCVIPInfo info = GetUCVIPInfo(pair.Key);
                if (info == null)
                {
                    info = new UCVIPInfo();
                    info.mLevel = pair.Key;
                }
                info.mStatus = pair.Value;
                newDic[pair.Key] = info;
            }
            m_CacheDic = newDic;
        }

        public void SetRewardDetail(int level, int lowLevel, List<RewardItemElem> items)
        {
            UCVIPInfo info = GetUCVIPInfo(level);
            if (info == null)
            {
                info = new UCVIPInfo();
                info.mLevel = level;
                m_CacheDic[level] = info;
            }
            info.mLowLevel = lowLevel;
            info.mRewardItems = items;
        }

        public void SetRewardTaken(int level)
        {
            UCVIPInfo info = GetUCVIPInfo(level);
            if (info != null)
            {
                info.mStatus = UCVIPRewardStatus.HaveReward;
            }
        }
    }
}
