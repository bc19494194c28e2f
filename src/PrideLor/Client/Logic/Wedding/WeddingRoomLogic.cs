/*
 * Listens for the server's blessing notification and turns each one into a friend-wedding alert
 * tip. The static gameObject field, set through GetMainLogicObj, is handed to MsgBoxData.AddTipMsg
 * together with the method name ShowFriendWeddingRemind.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;

namespace PrideLor.Client.Logic.Wedding
{
    public class WeddingRoomLogic : BaseLogic
    {

        public WeddingRoomLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            // The base registration runs first, then the blessing handler is added.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessingNotify, OnBlessingNotify);
        }

        public static WeddingRoomLogic CreateLogic(NetMsgObserver netObserver)
        {
            WeddingRoomLogic logic = new WeddingRoomLogic(netObserver);
            return logic;
        }

        /// <summary>
        /// Static, so every WeddingRoomLogic instance shares it. It stays null until
        /// GetMainLogicObj is called.
        /// </summary>
        private static GameObject gameObject = null;
        public static void GetMainLogicObj(GameObject gameObj)
        {
            gameObject = gameObj;
        }

        private void OnBlessingNotify(GameMsgBase msg)
        {
            GameMsg_S2C_BlessingNotify Gmsg = msg as GameMsg_S2C_BlessingNotify;
            string strTitle = SystemTips.GetTipsContent("FriendWeddingRemind_Title");
            // The line index is shown one-based, so a server value of 0 displays as "1".
            string strMsg = SystemTips.GetTipsContent("FriendWeddingRemind_MSG", "", Gmsg.m_FirstPeople, Gmsg.m_SecondPeople, (Gmsg.m_line+1).ToString());

            TipInfo tipInfo = new TipInfo();
            tipInfo.tips = strMsg;
            tipInfo.type = TipMsgType.FriendWeddingAlert;

            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, strTitle, tipInfo,
                            gameObject, "ShowFriendWeddingRemind");
        }
    }
}
