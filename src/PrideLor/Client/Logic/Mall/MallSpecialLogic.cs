/*
 * Registers one server reply handler that copies the special mall state into MallSpecialData. Each
 * reply overwrites the state and title of the group buying, limited edition and auction sections,
 * plus the auction rule. Nothing is merged or kept from earlier replies.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Keeps the state, titles and auction rule of the special mall sections in MallSpecialData.
    /// </summary>
    public class MallSpecialLogic : BaseLogic
    {
        public MallSpecialLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MallSpecialLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MallSpecialLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestSpecialMallStateRes, OnRequestSpecialMallStateRes);
        }

        /// <summary>
        /// A message that is not of the expected type is ignored and the old values stay. The state
        /// bytes are read with the values of AuctionStateHead and MallSpecialOpenState.
        /// </summary>
        private void OnRequestSpecialMallStateRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestSpecialMallStateRes m = msg as GameMsg_S2C_RequestSpecialMallStateRes;
            if (m != null)
            {
                MallSpecialData.m_GroupBuyingState = m.m_GroupBuyingState;
                MallSpecialData.m_GroupBuyingTitle = m.m_GroupBuyingTitle;
                MallSpecialData.m_LimitedEditionState = m.m_LimitedEditionState;
                MallSpecialData.m_LimitedEditionTitle = m.m_LimitedEditionTitle;
                MallSpecialData.m_AuctionState = m.m_AuctionState;
                MallSpecialData.m_AuctionTitle = m.m_AuctionTitle;
                MallSpecialData.m_AuctionRule = m.m_AuctionRule;
            }
        }
    }
}
