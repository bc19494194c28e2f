/*
 * Registers handlers for four cat treasure server messages and copies each reply into the static
 * CatTreasureData, which the screens read. RequestTreasureInfo asks for the pool currently chosen
 * in CatTreasureData.TreasureType and starts a wait keyed on the matching success message. The
 * handlers keep no state of their own, so the order in which replies arrive decides what
 * CatTreasureData holds.
 */
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatTreasure;

namespace PrideLor.Client.Logic.CatTreasure
{
    /// <summary>
    /// Keeps CatTreasureData from the cat treasure messages and asks for the pool's information.
    /// </summary>
    public class CatTreasureLogic : BaseLogic
    {
        public CatTreasureLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static CatTreasureLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new CatTreasureLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, OnGetCatTreasureInfoSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, OnRequestTreasureTimesSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindMBTreasureStart, OnBindMBTreasureStart);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FreeCallRefresh, OnFreeCallRefresh);
        }

        /// <summary>
        /// Asks for the information of the pool in CatTreasureData.TreasureType.
        /// </summary>
        public static void RequestTreasureInfo()
        {
            GameMsg_C2S_GetCatTreasureInfo msg = new GameMsg_C2S_GetCatTreasureInfo();
            // Set TreasureType before this call. SetTreasureInfo stores the reply's free flag
            // under the pool type current when the reply arrives, not the type that was requested.
            msg.m_TreasureType = (byte)CatTreasureData.TreasureType;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc);
        }

        private void OnGetCatTreasureInfoSuc(GameMsgBase msg)
        {
            GameMsg_S2C_GetCatTreasureInfoSuc rsp = msg as GameMsg_S2C_GetCatTreasureInfoSuc;
            if (rsp != null)
            {
                CatTreasureData.SetTreasureInfo(rsp);
            }
        }

        private void OnRequestTreasureTimesSuc(GameMsgBase msg)
        {
            GameMsg_S2C_RequestTreasureTimesSuc rsp = msg as GameMsg_S2C_RequestTreasureTimesSuc;
            // Only a result type of 0 is stored. Any other result leaves the previous draw count
            // and rewards in place.
            if (rsp != null && rsp.m_ReslutType == 0)
            {
                CatTreasureData.SetDrawResult(rsp);
            }
        }

        private void OnBindMBTreasureStart(GameMsgBase msg)
        {
            GameMsg_S2C_BindMBTreasureStart rsp = msg as GameMsg_S2C_BindMBTreasureStart;
            if (rsp != null)
            {
                CatTreasureData.SetBindMBStart(rsp);
            }
        }

        private void OnFreeCallRefresh(GameMsgBase msg)
        {
            GameMsg_S2C_FreeCallRefresh rsp = msg as GameMsg_S2C_FreeCallRefresh;
            if (rsp != null)
            {
                // Both free flags are replaced together. SetTreasureInfo, by contrast, sets only
                // the flag of the pool being shown.
                CatTreasureData.MoneyIsFree = rsp.m_MoneyIsFree;
                CatTreasureData.BindMBIsFree = rsp.m_BindMBIsFree;
            }
        }
    }
}
