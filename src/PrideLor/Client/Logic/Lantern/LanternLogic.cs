/*
 * Routes lantern-mode server replies into client state. RegistNetMessage binds each
 * server-to-client message type to a handler. Each handler casts the message to its concrete type,
 * ignores it if the cast fails, and writes the payload into LanternData (personal lantern
 * progress, stamina and ten-times pricing) or RoomData (the online room's players, host, stage and
 * scores). The handlers keep no state of their own, so the order of calls inside each handler
 * decides what the two stores hold afterwards.
 */
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// Declares no fields; every effect of a message lands in LanternData or RoomData.
    /// </summary>
    public class LanternLogic : BaseLogic
    {
        public LanternLogic(NetMsgObserver netObserver)
            : base(netObserver)
        { }

        /// <summary>
        /// The base call runs first so inherited processors stay registered. A lantern message type
        /// not bound below never reaches its handler here.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFriendContactInfoResult, OnGetFriendContactInfoResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GiveVitToFriendResult, OnGiveVitToFriendResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrinedResult, OnGetVitFromFrinedResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, OnGetVipBuyCrystalInfoResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternSimpleInfo, OnGetLanternSimpleInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternPlayer, OnEnterLanternPlayer);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternPlayer, OnQuitLanternPlayer);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternMany, OnQuitLanternMany);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeLanternStage);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc, OnChangeLanternTenTime);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc, OnBuyTenTimesSuc);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeTenTimesFreeChance, OnFreeTenTimeReset);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLanternTargetScore, OnUpdateLanternTargetScore);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes, OnGetLanternRoomPlayerInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnStageEnd);
        }

        /// <summary>
        /// A plain factory around the constructor that adds no setup of its own.
        /// </summary>
        public static LanternLogic CreateLogic(NetMsgObserver netObserver)
        {
            LanternLogic logic = new LanternLogic(netObserver);
            return logic;
        }

        //请求好友联系方式协议返回
        void OnGetFriendContactInfoResult(GameMsgBase msg)
        {
            // The as cast yields null when the message is of another type, so the handler does
            // nothing instead of throwing; every handler below uses the same guard.
            GameMsg_S2C_GetFriendContactInfoResult ret = msg as GameMsg_S2C_GetFriendContactInfoResult;
            if (ret != null)
            {
                LanternData.SetLanternVitFriendInfo(ret);
            }
        }

        //赠送体力协议返回
        void OnGiveVitToFriendResult(GameMsgBase msg)
        {
            GameMsg_S2C_GiveVitToFriendResult ret = msg as GameMsg_S2C_GiveVitToFriendResult;
            if (ret != null)
            {
                LanternData.ChangeSendList(ret.m_SendSucIdList);
            }
        }

        //领取体力协议返回
        void OnGetVitFromFrinedResult(GameMsgBase msg)
        {
            GameMsg_S2C_GetVitFromFrined ret = msg as GameMsg_S2C_GetVitFromFrined;
            if (ret != null)
            {
                LanternData.ChangeAcceptList(ret.m_AcceptSucIdList, ret.m_AcceptFailIdDic);
            }
        }

        void OnQuickFinishParcloseSuc(GameMsgBase msg) 
        {
            GameMsg_S2C_QuickFinishParcloseSuc ret = msg as GameMsg_S2C_QuickFinishParcloseSuc;
            if (ret != null)
            {
                LanternData.OnQuickFinishParcloseSuc(ret);
            }
        }

        //vip购买次数信息返回
        void OnGetVipBuyCrystalInfoResult(GameMsgBase msg) 
        {
            GameMsg_S2C_GetVipBuyCrystalInfoResult ret = msg as GameMsg_S2C_GetVipBuyCrystalInfoResult;
            if (ret != null)
            {
                LanternData.SerializeVipBuyCrystalInfo(ret);
            }
        }


        //灯箱状态信息请求返回
        void OnGetLanternSimpleInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLanternSimpleInfo ret = msg as GameMsg_S2C_GetLanternSimpleInfo;
            if (ret != null)
            {
                // Replaces the stored zone list with the message's list as a whole instead of
                // merging into it.
                LanternData.m_InstanceZoneList = ret.m_StageList;
                LanternData.SetLanternVitInfo(ret.m_nOnceGetVitNum, ret.m_nDailyMaxGetVitNum, ret.m_nGetVitNum, ret.m_nGiveGetVitResetTime);
                // Ten-times pricing and its reset time arrive here together; the purchase and
                // free-chance handlers later reuse the stored reset time.
                LanternData.SetLanternTenTimeInfo(ret.m_nCurMoneyType, ret.m_nCurMoneyCount, ret.m_nNextMoneyType, ret.m_nNextMoneyCount, ret.m_nTenTimeResetTime);
                LanternData.RefreshMyLanternRank(0, ret.m_nBestZone, ret.m_nBestStage);
                LanternData.SerializeGuide(ret.m_LastGuide);
                LanternData.SerializeSweepInfo(ret.m_SweepSwitch, ret.m_SweepTicketId, ret.m_SweepTicketCount);
            }
        }

        //有玩家进入联机房间
        void OnEnterLanternPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_EnterLanternPlayer enterPlayer = msg as GameMsg_S2C_EnterLanternPlayer;
            if (enterPlayer != null)
            {
                RoomData.EnterPlayer(enterPlayer.m_PlayerInfo);
            }
        }

        //有玩家退出联机房间
        void OnQuitLanternPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_QuitLanternPlayer quitRoom = msg as GameMsg_S2C_QuitLanternPlayer;
            if (null != quitRoom)
            {
                // The quitter is removed before the host is reassigned, so the new host and room
                // password are applied to the room without that player.
                RoomData.QuitPlayer((RoleRoomType)quitRoom.m_nRoleRoomType, quitRoom.m_nRoleRoomPos);

                RoomData.ReassignHost((RoleRoomType)quitRoom.m_nHostRoomType, quitRoom.m_nHostRoomPos, (RoleRoomState)quitRoom.m_nHostRoomState, quitRoom.m_strRoomPwd);
            }
        }

        void OnQuitLanternMany(GameMsgBase msg)
        {
            GameMsg_S2C_QuitLanternMany quitRoom = msg as GameMsg_S2C_QuitLanternMany;
            if (null != quitRoom)
            {
                // All positions in one message share a single role room type. An empty list
                // removes nobody, but the host is still reassigned once after the loop.
                for (int i = 0; i < quitRoom.m_lstRoleRoomPos.Count; ++i)
                {
                    RoomData.QuitPlayer((RoleRoomType)quitRoom.m_nRoleRoomType, quitRoom.m_lstRoleRoomPos[i]);
                }
                RoomData.ReassignHost((RoleRoomType)quitRoom.m_nHostRoomType, quitRoom.m_nHostRoomPos, (RoleRoomState)quitRoom.m_nHostRoomState, quitRoom.m_strRoomPwd);
            }
        }

        //灯箱难度切换
        void OnChangeLanternStage(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLanternStageInfoSuc stage = msg as GameMsg_S2C_ChangeLanternStageInfoSuc;
            if (stage != null)
            {
                // Music is switched before the lantern stage, so both describe the same selection
                // once the handler returns.
                RoomData.ChangeChoosedMusic(stage.m_SceneID, stage.m_SongID, (SongMode)stage.m_Mode, (SongLevel)stage.m_Level);
                RoomData.ChangeLanternStage(stage.m_nZoneID, stage.m_nStageID, stage.m_nTargetScore, stage.m_nCrystalNeed);
            }
        }

        //灯箱10次开关修改
        void OnChangeLanternTenTime(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeLanternTenTimesStateSuc tenTime = msg as GameMsg_S2C_ChangeLanternTenTimesStateSuc;
            if (tenTime != null)
            {
                // Overwrites the room's ten-times switch with the server's value instead of
                // toggling it locally.
                RoomData.IsTenTimes = tenTime.m_bOpenTenTime;
            }
        }
        //购买10次返回
        void OnBuyTenTimesSuc(GameMsgBase msg)
        {
            GameMsg_S2C_RequestBuyTenTimesSuc ret = msg as GameMsg_S2C_RequestBuyTenTimesSuc;
            if (ret != null)
            {
                // The message carries no reset time, so the reset time already stored in
                // LanternData is passed back in to keep it unchanged while prices are updated.
                LanternData.m_nTenTimeCount = ret.m_nTenCount;
                LanternData.SetLanternTenTimeInfo(ret.m_nCurMoneyType, ret.m_nCurMoneyCount, ret.m_nNextMoneyType, ret.m_nNextMoneyCount, LanternData.m_nFreeTenTimeReset);

                // Me or its lantern info can be null, for example outside a room. In that case
                // only LanternData is updated and no player record changes.
                if (RoomData.Me != null && RoomData.Me.m_LanternInfo != null)
                {
                    RoomData.Me.m_LanternInfo.ResetTenTimeCount(ret.m_nTenCount);
                }
            }
        }
        //免费次数返回
        void OnFreeTenTimeReset(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeTenTimesFreeChance ret = msg as GameMsg_S2C_NoticeTenTimesFreeChance;
            if (ret != null)
            {
                // Same pattern as the purchase handler. The free count is stored first, then the
                // prices are refreshed with the existing reset time, then the local player's
                // record is updated if present.
                LanternData.m_nFreeTenTimeCount = ret.m_nFreeTenCount;
                LanternData.SetLanternTenTimeInfo(ret.m_nCurMoneyType, ret.m_nCurMoneyCount, ret.m_nNextMoneyType, ret.m_nNextMoneyCount, LanternData.m_nFreeTenTimeReset);

                if (RoomData.Me != null && RoomData.Me.m_LanternInfo != null)
                {
                    RoomData.Me.m_LanternInfo.ResetFreeTenTimeCount(ret.m_nFreeTenCount);
                }
            }
        }
        //刷新灯箱积分ms
        void OnUpdateLanternTargetScore(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateLanternTargetScore ret = msg as GameMsg_S2C_UpdateLanternTargetScore;
            if (ret != null)
            {
                // Overwrites the room's target score with the server value instead of adding to
                // it.
                RoomData.TargetScore = ret.m_nTargetScore;
            }
        }

        void OnGetLanternRoomPlayerInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetLanternRoomPlayerInfoRes ret = msg as GameMsg_S2C_GetLanternRoomPlayerInfoRes;
            if (ret != null)
            {
                // Each entry is matched to a room player by role ID. Null entries and IDs not
                // found in the room are skipped without error.
                for (int i = 0; i < ret.m_ListPlayerInfo.Count; ++i)
                {
                    LanternRoomPlayerInfo playerInfo = ret.m_ListPlayerInfo[i];
                    if (playerInfo != null)
                    {
                        RoomPlayerData roomData = RoomData.GetPlayerByID(playerInfo.m_nRoleID);
                        if (roomData != null)
                        {
                            // Replaces the player's whole lantern info object with the received
                            // one, not individual fields.
                            roomData.mRoomPlayer.m_LanternInfo = playerInfo;
                        }
                    }
                }
            }
        }

        void OnStageEnd(GameMsgBase msg)
        {
            GameMsg_S2C_LanternStageMultiEnd result = msg as GameMsg_S2C_LanternStageMultiEnd;
            if (result != null)
            {
                // Dancers are marked as ended before their marks are synced. The stage-end data is
                // stored next, and RoomEnd is called last, once state, marks and results are all
                // written.
                RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
                // The place, grade, mark, experience and hit-count arrays are passed through in
                // the same order the message holds them; only the dancer role is synced here.
                RoomData.SyncMark(RoleRoomType.Dancer, result.m_szDancerPlace, result.m_szDancerGrade, result.m_szDancerMark, result.m_szDancerExp, result.m_szDancerPerfect, result.m_szDancerCool, result.m_szDancerGood, result.m_szDancerBad, result.m_szDancerMiss, result.m_szDancerSpecial);
                LanternData.SetMutliStageEndData(result);
                RoomData.RoomEnd();
            }
        }
    }
}
