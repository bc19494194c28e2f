/*
 * Routes the server's challenge messages into DanceGroupChallengeData and, when a challenge stage
 * starts, into the room data and a loading coroutine that carries the client into the match. Each
 * handler casts the incoming message to its expected type and does nothing if the cast yields
 * null. Result messages change state only when their error field is 0, and other results are
 * dropped without any feedback. The start result is the one path that reaches beyond challenge
 * data: it fills RoomData, then runs loading steps in a fixed order on the shared MainCoroutine.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network;
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.MediaPlayer;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DanceGroupChallengeLogic : BaseLogic
    {
        public DanceGroupChallengeLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
           
        }

        /// <summary>
        /// Handlers are keyed by message type on the observer passed in at construction; base
        /// registration runs first.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncChallengeConfig, OnGetChallengeConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterChallengeRes, OnGetEnterChallengeRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetChallengeRewardRes, OnGetChallengeReward);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeRewardNotice, OnChallengeRewardNotice);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestAddChallengeChanceRes, OnGetAddChallengeChanceRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnChallengeStageEnd);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeClosedNotice, OnChallengeClosed);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStartChallengeRes, OnGetStartChallengeRes);
        }

        public static DanceGroupChallengeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupChallengeLogic(netObserver);
        }

        void OnGetChallengeConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncChallengeConfig ret = msg as GameMsg_S2C_SyncChallengeConfig;
            if (ret != null)
            {
                DanceGroupChallengeData.SyncChallengeConfig(ret);
            }
        }

        void OnGetEnterChallengeRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestEnterChallengeRes ret = msg as GameMsg_S2C_RequestEnterChallengeRes;
            if (ret != null)
            {
                // A nonzero error leaves both the storey index and the chance cost at their old
                // values.
                if (ret.m_nError == 0)
                {
                    DanceGroupChallengeData.RefreshCurStoreyIndex(ret.m_nCurStoreyIndex);
                    DanceGroupChallengeData.RefreshChanceMoney(ret.m_nChanceMoneyType, ret.m_nChanceMoneyCount);
                }
            }
        }

        void OnGetChallengeReward(GameMsgBase msg)
        {
            GameMsg_S2C_RequestGetChallengeRewardRes ret = msg as GameMsg_S2C_RequestGetChallengeRewardRes;
            if (ret != null)
            {
                if (ret.m_nErrorType == 0)
                {
                    // m_bGetAll decides whether the whole reward list is cleared or only
                    // m_nRequestIndex is removed.
                    DanceGroupChallengeData.RemoveStoreyReward(ret.m_bGetAll, ret.m_nRequestIndex);
                }
            }
        }

        void OnChallengeRewardNotice(GameMsgBase msg)
        {
            GameMsg_S2C_ChallengeRewardNotice ret = msg as GameMsg_S2C_ChallengeRewardNotice;
            if (ret != null)
            {
                // Duplicate notices for the same storey are absorbed by AddStoreyReward.
                DanceGroupChallengeData.AddStoreyReward(ret.m_nStoreyIndex);
            }
        }

        void OnGetAddChallengeChanceRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestAddChallengeChanceRes ret = msg as GameMsg_S2C_RequestAddChallengeChanceRes;
            if (ret != null)
            {
                if (ret.m_nErrorType == 0)
                {
                    DanceGroupChallengeData.RefreshChanceMoney(ret.m_nChanceMoneyType, ret.m_nChanceMoneyCount);
                }
            }
        }

        void OnChallengeStageEnd(GameMsgBase msg)
        {
            GameMsg_S2C_ChallengeStageEnd ret = msg as GameMsg_S2C_ChallengeStageEnd;
            if (ret != null)
            {
                // Replaces any earlier score info, so only the latest stage result is kept.
                DanceGroupChallengeData.AddChallengeScoreInfo(ret.m_ScoreInfo);
            }
        }

        void OnChallengeClosed(GameMsgBase msg)
        {
            // The message content is not read; its arrival alone resets the challenge data.
            DanceGroupChallengeData.ChallengeClosed();
        }

        void OnGetStartChallengeRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestStartChallengeRes ret = msg as GameMsg_S2C_RequestStartChallengeRes;
            if (ret != null)
            {
                if (ret.m_nErrorType == 0)
                {
                    // Room data is filled and prepared before the coroutine is started, and the
                    // same stage bytes go to both PrepareRoom and the later LoadMatch call.
                    RoomData.SerializeChallengeRoom(ret.m_RoomInfo);
                    RoomData.PrepareRoom(false,
                        ret.m_RoomInfo.m_nSceneID,
                        ret.m_RoomInfo.m_nSongID,
                        (SongMode)ret.m_RoomInfo.m_nMode,
                        (SongLevel)ret.m_RoomInfo.m_nLevel,
                        ret.m_strCheckKey,
                        ret.m_szStage,
                        0);
                    MainCoroutine.mainCoroutine.StartCoroutine(ChallengeToMatch(ret.m_szStage));
                }
            }
        }

        /// <summary>
        /// Each inner iterator is stepped by hand with MoveNext while this coroutine yields null
        /// once per step. Every inner step therefore takes one frame, and whatever value the inner
        /// iterator yields is not passed on to Unity.
        /// </summary>
        IEnumerator ChallengeToMatch(byte[] stageInfo)
        {
            IEnumerator itor = null;
            IUnityLogic mainLogic = CommonLogicData.UnityLogic;
            
            MediaPlayerMgr.StopMusic();
            itor = LoadingStageMgr.Instance.ShowLoadingStage();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The match flags are set only after the loading stage has been shown. The loop then
            // waits frame by frame until RoomData.IsCreatingRoom turns false, and if it never
            // does, the coroutine never moves on.
            RoomData.HasInMatch = true;
            RoomData.HasInEquip = false;
            while (RoomData.IsCreatingRoom)
            {
                yield return null;
            }

            // Old UI is destroyed before room players are created, and downloads are stopped only
            // after both steps, just before the match load.
            itor = mainLogic.DestoryAllUIAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = RoomData.CreateAllRoomPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }

            WWWDownLoader.StopAll();

            // Reports 10 as loading progress before LoadMatch runs.
            LoadingMgr.RequestProgressMsg(10);
            itor = mainLogic.LoadMatch(stageInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The loading UI is removed only after LoadMatch has finished.
            LoadingStageMgr.Instance.OnDestroyUI();
        }
    }
}
