/*
 * Registers a handler for the recommend-friends result and passes its players, cooldown and
 * refresh chances on to FriendRecommendData.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// Keeps FriendRecommendData from the recommendation replies, before the window redraws.
    /// </summary>
    public class FriendRecommendLogic : BaseLogic
    {
        public FriendRecommendLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static FriendRecommendLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new FriendRecommendLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecommendFriendsResult, OnGetRecommendFriendsResult);
        }

        private void OnGetRecommendFriendsResult(GameMsgBase msg)
        {
            GameMsg_S2C_GetRecommendFriendsResult m = msg as GameMsg_S2C_GetRecommendFriendsResult;
            if (m != null)
            {
                // Only the success code counts as success. Any other code keeps the players
                // already shown but still takes the cooldown and chances from the message.
                bool success = m.m_nErrorType == (byte)RecommendFriendsError.RecommendFriendsError_Success;
                // The cooldown starts counting from the moment this call runs.
                FriendRecommendData.SetRecommendData(success, m.m_ListPlayerInfos, m.m_nRefreshCDTime, m.m_nRefreshChance);
            }
        }
    }
}
