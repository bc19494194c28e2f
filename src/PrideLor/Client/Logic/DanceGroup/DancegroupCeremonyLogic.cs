/*
 * Handles the dance group ceremony on the client: it keeps DanceGroupCeremonyData and the group's
 * apply count in step with the server and moves the player between the out-of-room and in-room
 * ceremony scenes. Two static entry points, DoEnterCeremony and DoSwitchLine, send a request only
 * when the player is in no other kind of room and then start a wait on the reply. Replies with
 * error 0 update data and switch scenes through SceneSwitchMgr or through coroutines on
 * MainCoroutine. Enter and start failures show a tip whose key is built from the error code, while
 * quit and refresh failures are ignored. The notice box raised by a state change uses the object
 * stored by GetMainLogicObj.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.SwitchLine;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DancegroupCeremonyLogic : BaseLogic
    {
        public DancegroupCeremonyLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
           
        }

        /// <summary>
        /// Static, so one value is shared by all instances. It is passed together with the method
        /// name "ShowCeremonyNotice" when a ceremony notice is queued, and it stays null until
        /// GetMainLogicObj runs.
        /// </summary>
        static GameObject gameObject = null;

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyConfig, OnSyncCeremonyConfig);//广播仪式配置
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCermonyApplyTimes, OnSyncCeremonyApplyCount);//同步仪式申请次数
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyState, OnSyncCeremonyState);//广播仪式状态
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterCeremonyRes, OnEnterCeremonyRes);//进入仪式房间回包
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitCeremonyRes, OnQuitCeremonyRes);//退出仪式房间回包
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCeremonyRes, OnRefreshCeremonyRes);//仪式房间数据变化，刷新回包
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, OtherPlayerEnterCeremony);//玩家进入仪式房间后，广播给仪式房间玩家
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, OtherPlayerQuitCeremony);//玩家退出仪式房间后，广播给仪式房间玩家
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncCeremonyRookie, OnSyncCeremonyRookie);//同步玩家新人状态
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartCeremonyRes, OnStartCeremonyRes);//开始仪式回包
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartCeremonyFail, OnStartCeremonyFail);//开始仪式失败
        }

        public static DancegroupCeremonyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DancegroupCeremonyLogic(netObserver);
        }

        public static void GetMainLogicObj(GameObject gameObj)
        {
            gameObject = gameObj;
        }

        void OnSyncCeremonyConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyConfig ret = msg as GameMsg_S2C_SyncCeremonyConfig;
            if (ret != null)
            {
                // Copies the ceremony and praise costs from the message; m_nPraiseDuration is
                // stored under the name m_nPraiseCDTime.
                DanceGroupCeremonyData.m_nFreeCeremonyCount = ret.m_nFreeCeremonyCount;
                DanceGroupCeremonyData.m_nCeremonyMoneyType = ret.m_nCeremonyMoneyType;
                DanceGroupCeremonyData.m_nCeremonyMoneyCount = ret.m_nCeremonyMoneyCount;

                DanceGroupCeremonyData.m_nFreePraiseCount = ret.m_nFreePraiseCount;
                DanceGroupCeremonyData.m_nPraiseMoneyType = ret.m_nPraiseMoneyType;
                DanceGroupCeremonyData.m_nPraiseMoneyCount = ret.m_nPraiseMoneyCount;
                DanceGroupCeremonyData.m_nPraiseCDTime = ret.m_nPraiseDuration;
            }
        }

        void OnSyncCeremonyApplyCount(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCermonyApplyTimes ret = msg as GameMsg_S2C_SyncCermonyApplyTimes;
            if (ret != null)
            {
                // The count is kept only when the player has a group and its info is loaded;
                // otherwise the message is dropped.
                if (MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo != null)
                {
                    MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount = ret.m_nCeremonyApplyCount;
                }
            }
        }

        void OnSyncCeremonyState(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyState ret = msg as GameMsg_S2C_SyncCeremonyState;
            if (ret != null)
            {
                // The state is synced first, whatever the function switch says, and only the
                // notice box depends on the switch.
                DanceGroupCeremonyData.SyncGroupCeremonyState(ret);
                if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony))
                {
                    // A notice is queued only for state 1 and only while the player is not already
                    // in a ceremony room, so players who are inside get no box.
                    if (ret.m_nCeremonyState == 1)
                    {
                        if (!DanceGroupCeremonyData.m_bHasRoom)
                        {
                            string tipsContent = SystemTips.GetTipsContent("Ceremony_MsgBoxTitle");
                            TipInfo tip = new TipInfo();
                            tip.tips = string.Empty;
                            tip.type = TipMsgType.CeremonyNotice;
                            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, tipsContent, tip, gameObject, "ShowCeremonyNotice");
                        }
                    }
                }
            }
        }

        //进入仪式房间
        public static void DoEnterCeremony()
        {
            // Every check runs and each failing one overwrites errMsg, so the last failing check
            // decides the text. A player who is both in a room and in a wedding room sees the
            // wedding message, and a big mama room outranks every other kind of room.
            bool canSend = true;
            string errMsg = string.Empty;
            if (RoomData.RoomID != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }
            if (AmusementData.m_RoomId != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }
            if (MyWeddingRoomData.m_WeddingRoomId != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }
            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }
            if (DanceGroupBigMamaData.m_bHadRoom)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InBigMama");
            }
            // On success a wait is started for the enter result, which OnEnterCeremonyRes handles;
            // on failure nothing is sent.
            if (canSend)
            {
                GameMsg_C2S_RequestEnterCeremony sendMsg = new GameMsg_C2S_RequestEnterCeremony();
                NetworkMgr.SendMsg(sendMsg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
            }
            else
            {
                // The tip is skipped when the looked-up text is empty.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    TipsBoxMgr.ShowOKTipsBox(errMsg, null);
                }
            }
        }

        void OnEnterCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_EnterCeremonyRes retMsg = msg as GameMsg_S2C_EnterCeremonyRes;
            if (retMsg != null)
            {
                // On success the room is stored and IsFakeRoom is cleared before the scene switch
                // is requested.
                if (retMsg.m_nErrorType == 0)
                {
                    DanceGroupCeremonyData.SerializeCeremonyRoom(retMsg.m_CeremonyRoomInfo);
                    DanceGroupCeremonyData.IsFakeRoom = false;
                    SceneSwitchMgr.TrySwitch(new CeremonyOutRoomSceneSwitch());
                }
                else
                {
                    // The tip key carries the error code, so error 3 looks up
                    // "Ceremony_EnterRes_3".
                    string tipsContent = SystemTips.GetTipsContent("Ceremony_EnterRes_" + retMsg.m_nErrorType.ToString());
                    TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
                }
            }
        }

        //切换线路
        public static void DoSwitchLine()
        {
            // Runs the same checks with the same tip keys and the same last-one-wins order as
            // DoEnterCeremony; only the request it sends differs.
            bool canSend = true;
            string errMsg = string.Empty;
            if (RoomData.RoomID != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }
            if (AmusementData.m_RoomId != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }
            if (MyWeddingRoomData.m_WeddingRoomId != 0)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }
            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }
            if (DanceGroupBigMamaData.m_bHadRoom)
            {
                canSend = false;
                errMsg = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InBigMama");
            }
            if (canSend)
            {
                GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
                // The target line is the one stored for the player's own group ceremony.
                msg.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
                NetworkMgr.SendMsg(msg);
                // Both the switch-line result type and the role-created message type are handed to
                // the wait.
                MsgWaitMgr.StartWaiting(
                    GameMsgType.MSG_S2C_SwitchLineRes,
                    GameMsgType.MSG_S2C_CreateRoleSuc);
            }
            else
            {
                if (!string.IsNullOrEmpty(errMsg))
                {
                    TipsBoxMgr.ShowOKTipsBox(errMsg, null);
                }
            }
        }
                
        //退出仪式房间
        void OnQuitCeremonyRes(GameMsgBase msg)
        {
            // Only a successful reply acts; QuitCeremonyRoom and the quit info are handed to
            // SceneSwitchMgr rather than run here.
            GameMsg_S2C_QuitCeremonyRes retMsg = msg as GameMsg_S2C_QuitCeremonyRes;
            if (retMsg != null && retMsg.m_nErrorType == 0)
            {
                SceneSwitchMgr.TrySwitch(DanceGroupCeremonyData.QuitCeremonyRoom, retMsg.m_QuitInfo);
            }
        }

        void OnRefreshCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshCeremonyRes retMsg = msg as GameMsg_S2C_RefreshCeremonyRes;
            if (retMsg != null && retMsg.m_nErrorType == 0)
            {
                // Room data is replaced first, so the coroutine rebuilds players from the new
                // data.
                DanceGroupCeremonyData.SerializeCeremonyRoom(retMsg.m_CeremonyRoomInfo);
                MainCoroutine.mainCoroutine.StartCoroutine(RefreshCeremonyOutRoom());
            }
        }

        public static System.Collections.IEnumerator RefreshCeremonyOutRoom()
        {
            // Players are created one inner step per frame, and the scene is touched only after
            // all of them are built.
            System.Collections.IEnumerator itor = DanceGroupCeremonyData.CreateAllCeremonyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            ICeremonyOutScene curScene = null;
            IUnityLogic mainLogic = CommonLogicData.UnityLogic;
            // The explicit cast throws if the added component is not an ICeremonyOutScene; the
            // null check guards only against a null result.
            curScene = (ICeremonyOutScene)mainLogic.AddCompent(ScenceType.CeremonyOut_Scene);
            if (curScene != null)
            {
                curScene.PlayerEnterScene(true, true);
            }
        }

        void OtherPlayerEnterCeremony(GameMsgBase msg)
        {
            GameMsg_S2C_OtherPlayerEnterCeremony retMsg = msg as GameMsg_S2C_OtherPlayerEnterCeremony;
            if (retMsg != null)
            {
                // Entering players are built in a coroutine over later frames, while quitting
                // players below are removed at once.
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.EnterCeremonyPlayer(retMsg.m_PlayerInfo));
            }
        }

        void OtherPlayerQuitCeremony(GameMsgBase msg)
        {
            GameMsg_S2C_OtherPlayerQuitCeremony retMsg = msg as GameMsg_S2C_OtherPlayerQuitCeremony;
            if (retMsg != null)
            {
                // Removal runs synchronously inside the message handler.
                DanceGroupCeremonyData.QuitCeremonyPlayer(retMsg.m_nPlayerID);
            }
        }

        void OnSyncCeremonyRookie(GameMsgBase msg)
        {
            GameMsg_S2C_SyncCeremonyRookie retMsg = msg as GameMsg_S2C_SyncCeremonyRookie;
            if (retMsg != null)
            {
                // The rookie flag and the player info go to a coroutine, so the update finishes
                // over later frames.
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.SyncRookie(retMsg.m_nRoleId, retMsg.m_bIsRookie, retMsg.m_PlayerInfo));
            }
        }
        #region 房主行为

        void OnStartCeremonyRes(GameMsgBase msg)
        {
            GameMsg_S2C_StartCeremonyRes retMsg = msg as GameMsg_S2C_StartCeremonyRes;
            if (retMsg != null)
            {
                // A nonzero error is ignored here with no tip; the tips for start failures come
                // from OnStartCeremonyFail.
                if (retMsg.m_nErrorType == 0)
                {
                    //切换场景
                    DanceGroupCeremonyData.m_ListRookiePraiseInfos = retMsg.m_ListRookieInfos;
                    // The rookie praise list from the reply is stored before the in-room scene
                    // switch is requested.
                    SceneSwitchMgr.TrySwitch(new CeremonyInRoomSceneSwitch());
                }
            }
        }

        void OnStartCeremonyFail(GameMsgBase msg)
        {
            GameMsg_S2C_StartCeremonyFail retMsg = msg as GameMsg_S2C_StartCeremonyFail;
            if (retMsg != null)
            {
                // The key is built from the error code in the same way as in OnEnterCeremonyRes,
                // and pressing OK runs DoQuitCeremony.
                string tipsContent = SystemTips.GetTipsContent("Ceremony_StartRes_" + retMsg.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(tipsContent, DoQuitCeremony);            
            }
        }

        void DoQuitCeremony()
        {
            // Starts QuitCeremonyRoom directly on MainCoroutine with zeros and the Default
            // destination, rather than going through SceneSwitchMgr as a server quit reply does.
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.Default));
        }
        #endregion
    }
}
