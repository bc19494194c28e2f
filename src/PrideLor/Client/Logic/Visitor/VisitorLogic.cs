/*
 * Handles tourist reward messages and stores their contents in VisitorRewardData.
 * RequsetTouristReward sends the claim request and starts waiting for the success reply. The claim
 * reply always records its result type, but stores the reward items, gold and bound coin only when
 * that result is 0. The reward info reply stores the reward data with no result check, so either
 * message can fill the data that ShowBindReward later displays.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Visitor;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Visitor
{
    public class VisitorLogic : BaseLogic
    {
        public VisitorLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {

        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTouristRewardSuc, ShowBindUserReward);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TouristRewardInfoSuc, GetRewardInfo);
        }

        public static VisitorLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new VisitorLogic(netObserver);
        }

        public static void RequsetTouristReward()
        {
            GameMsg_C2S_RequestTouristReward msg = new GameMsg_C2S_RequestTouristReward();
            NetworkMgr.SendMsg(msg);
            // The wait is keyed to the claim success message type, so MsgWaitMgr waits for that
            // reply rather than the reward info message.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTouristRewardSuc);
        }

        private void ShowBindUserReward(GameMsgBase msg)
        {
           GameMsg_S2C_GetTouristRewardSuc response = msg as GameMsg_S2C_GetTouristRewardSuc;
           if (response != null)
           {
               VisitorRewardData.ResultType = response.m_ResultType;
               // Any nonzero result keeps the reward data stored earlier, for example from a
               // reward info reply.
               if (response.m_ResultType == 0)
               {
                   VisitorRewardData.SerializeRewardData(response.m_Rewards, response.m_Money, response.m_BindMB);
               }
           }
        }

        private void GetRewardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_TouristRewardInfo response = msg as GameMsg_S2C_TouristRewardInfo;
            if (response != null)
            { 
                  VisitorRewardData.SerializeRewardData(response.m_Rewards, response.m_Money, response.m_BindMB);
            }
        }
    }
}
