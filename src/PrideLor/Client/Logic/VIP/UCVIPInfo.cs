using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.VIP
{
    /// <summary>
    /// One user-centre VIP level: its reward state and, once fetched, its reward items.
    /// </summary>
    public class UCVIPInfo
    {
        public int mLevel = 0;
        public int mLowLevel = 0;
        public UCVIPRewardStatus mStatus = UCVIPRewardStatus.CantReward;
        public List<RewardItemElem> mRewardItems = null;
    }
}
