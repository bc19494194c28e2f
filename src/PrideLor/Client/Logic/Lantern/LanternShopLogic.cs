/*
 * Connects the lantern shop's network messages to LanternShopData. When the server sends shop
 * info, the whole catalogue is replaced. An exchange request is sent together with a wait
 * indicator. On a successful exchange, the current view is arranged again so that ownership flags
 * and owned-last order pick up newly obtained items.
 */
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Logic.Lantern
{
	public class LanternShopLogic : BaseLogic
	{
        public LanternShopLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {

        }
		
		/// <summary>
		/// The base registrations run first, and then the two lantern replies are routed to their
		/// handlers.
		/// </summary>
		public override void RegistNetMessage ()
		{
			base.RegistNetMessage ();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternShopInfoResult, OnGetLanternShopInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeLanternResult, OnExchangeLanternShopItem);
		}
        
        public static LanternShopLogic CreateLogic(NetMsgObserver netObserver)
		{
			return new LanternShopLogic (netObserver);
		}

        void OnGetLanternShopInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLanternInfoResult result = msg as GameMsg_S2C_GetLanternInfoResult;
            if (result != null)
            {
                LanternShopData.SerializeLanternShopExchange(result.m_GuideShowIndex, result.m_ListShopInfo);
            }
        }

        /// <summary>
        /// The argument goes out as the message's m_nIndex.
        /// </summary>
        public static void RequestExchangeItem(uint itemID)
        {
            GameMsg_C2S_ExchangeLanternItem msg = new GameMsg_C2S_ExchangeLanternItem();
            msg.m_nIndex = itemID;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ExchangeLanternResult);
        }

        /// <summary>
        /// A failed exchange or a message of a different type leaves the shop data unchanged. Only
        /// the current view is re-arranged, so type buckets are refreshed on the next
        /// RefreshShopData.
        /// </summary>
        void OnExchangeLanternShopItem(GameMsgBase msg)
        {
            GameMsg_S2C_ExchangeLanternResult result = msg as GameMsg_S2C_ExchangeLanternResult;
            if (result != null && result.m_nErrorType == (uint)ErrorType.Success)
            {
                LanternShopData.ArrangeExchangeList(LanternShopData.m_SortShopInfoList);
            }
        }
    }


}
