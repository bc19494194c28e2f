/*
 * Stores the shop goods in DanceGroupShopData when the server answers a shop info request. Only
 * answers without an error are kept.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Keeps the dance group shop goods from the server's shop info answer in DanceGroupShopData.
    /// </summary>
    public class DanceGroupShopLogic : BaseLogic
    {
        public DanceGroupShopLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static DanceGroupShopLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupShopLogic(netObserver);
        }

        private void OnGetShopInfo(GameMsgBase msg)
        {
            GameMsg_S2C_DanceGroupShopGetInfoResult res = msg as GameMsg_S2C_DanceGroupShopGetInfoResult;
            // An answer with a nonzero error type is ignored, so the goods and sorting from
            // earlier stay as they were.
            if (res != null && res.m_nErrorType == 0)
            {
                DanceGroupShopData.SerializeShopInfo(res.m_ListShopInfo);
            }
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            // The handler is registered after the base registration, on the observer given to the
            // constructor.
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, new NetMsgProcessor(this.OnGetShopInfo));
        }
    }
}
