/*
 * Listens for the ranking reward info reply and copies its rules and reward rows into RankingData,
 * replacing the previous ranking's rows. TotalCount and GetCurrentPageData then page over the
 * newest reply.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// Stores the reward rules of a ranking in RankingData before the ranking screen opens them.
    /// </summary>
    public class RankingLogic : BaseLogic
    {
        public RankingLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static RankingLogic CreatLogic(NetMsgObserver netObserver)
        {
            return new RankingLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc, OnGetRewardInfoSuc);
        }

        private void OnGetRewardInfoSuc(GameMsgBase msg)
        {
            // Only a message of the expected type passes the cast; anything else leaves
            // RankingData unchanged.
            GameMsg_S2C_GetRankingRewardInfoSuc m = msg as GameMsg_S2C_GetRankingRewardInfoSuc;
            if (m != null)
            {
                RankingData.SetRewardInfo(m);
            }
        }
    }
}
