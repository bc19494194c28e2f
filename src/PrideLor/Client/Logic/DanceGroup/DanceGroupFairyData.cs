/*
 * Static client-side store for the dance group fairy feature, holding guide progress, challenge
 * and purchase counts, the current level and song, rank lists and rewards. Server replies are
 * written into the static fields by the Serialize and Set methods. The Send methods build request
 * messages, send them through NetworkMgr and usually start a MsgWaitMgr wait for the matching
 * reply. Buying a challenge runs from BuyChallengeTimes through a yes/no box,
 * JudgeBuyChallengeTimes and PayUtility.OnPayOff to OnBuyChallengeTimes, which sends a one-time
 * purchase. Rank lists can arrive in several packets and are built up in a cache until the last
 * one arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Mall;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DanceGroupFairyData
    {

        /// <summary>
        /// Only ReGuide sets this to true; ResetGuide and ClearFairyData set it back to false.
        /// </summary>
        public static bool m_IsReGuiding = false;
        /// <summary>
        /// Returns false when there is no main player or no role attributes, so a missing player
        /// counts as not having finished the guide.
        /// </summary>
        private static bool IsFinishLevelGuide()
        {
            bool is_finish_guide = false;
            if ( (null != CommonLogicData.MainPlayer) && (null != CommonLogicData.MainPlayer.RoleAttr) )
            {
                is_finish_guide = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide( GuideType.FairyLevel );          
            }
            return is_finish_guide;
        }
        /// <summary>
        /// Same null handling as IsFinishLevelGuide, but checks the storage guide.
        /// </summary>
        private static bool IsFinishStorageGuide()
        {
            bool is_finish_guide = false;
            if ((null != CommonLogicData.MainPlayer) && (null != CommonLogicData.MainPlayer.RoleAttr))
            {
                is_finish_guide = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.FairyStorage);
            }
            return is_finish_guide;       
        }
        /// <summary>
        /// Same null handling as IsFinishLevelGuide, but checks the scene guide;
        /// SerializeFairyConfig uses it to choose the starting guide step.
        /// </summary>
        private static bool IsFinishSceneGuide()
        {
            bool is_finish_guide = false;
            if ((null != CommonLogicData.MainPlayer) && (null != CommonLogicData.MainPlayer.RoleAttr))
            {
                is_finish_guide = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.FairyScene);
            }
            return is_finish_guide;
        }

        /// <summary>
        /// Set by SetFairyCheckReward: true only when the last rank score was above zero.
        /// </summary>
        public static bool m_HasLastReward;
        /// <summary>
        /// Challenges already used; GetLeftChallege subtracts it, and SerializeFairyResetZero and
        /// ClearAllData set it to zero.
        /// </summary>
        public static ushort m_nChallengeCount;
        public static int m_nCurLevelId;
        /// <summary>
        /// Progress on the current level; GetLevelPercent divides it by m_nCurLevelMaxScore, and a
        /// level change resets it to zero.
        /// </summary>
        public static uint m_nCurLevelScore;
        public static uint m_nCurLevelMaxScore;
        public static int m_nMaxLevel;
        public static FairyState m_FairyState;
        public static FairyGuideStep m_CurGuideStep;
        public static int m_nStorageCount;   
        public static string m_StrStorageRule;
        public static string m_StrRankRule;
        /// <summary>
        /// Finished rank lists, indexed by the DanceGroupFairyRankType value and created on demand
        /// with three slots; a slot is filled only once its last packet has arrived.
        /// </summary>
        private static List<FairyRankParam>[] m_FairyRankListArr;
        /// <summary>
        /// Partial rank lists still waiting for their final packet, using the same three-slot
        /// indexing as m_FairyRankListArr.
        /// </summary>
        private static List<FairyRankParam>[] m_CacheListArr; // 没有完成发送缓存数据

        public static ushort m_CurSongId;
        public static SongMode m_CurSongMode;
        public static SongLevel m_CurSongLevel;
        public static RewardItemAndMoney m_RandomReward;
        public static BackToWorldData m_DataBackToWorld;

        public static RewardWndParam m_JoinReward;
        /// <summary>
        /// Purchase settings taken from the config message in SerializeFairyConfig; m_nUsedBuyTimes
        /// also changes with purchase replies and daily resets.
        /// </summary>
        private static int m_nMaxChallengeCount = 0;
        private static int m_nDefaultBuyTimes = 0;
        private static int m_nUsedBuyTimes = 0;
        private static int m_BuyChallengeCost = 0;
        private static Money_Type m_BuyChallengeCostType;

        /// <summary>
        /// The limit comes from GetMaxBuyTimes, so a valid VIP privilege can change whether another
        /// purchase is allowed.
        /// </summary>
        public static bool CanBuyChallenge()
        {
            return m_nUsedBuyTimes < GetMaxBuyTimes();
        }        

        /// <summary>
        /// A zero max score returns the unknown tip, which also avoids dividing by zero. A score at
        /// or above the max is capped at 100. Example: score 450 of 600 gives 75.00, formatted into
        /// the systemTips tip.
        /// </summary>
        public static string GetLevelPercent( string systemTips )
        {            
            if ( m_nCurLevelMaxScore == 0)
            {
                return SystemTips.GetTipsContent("All_Unknow");
            }

            float per = 100;
            if ( m_nCurLevelScore < m_nCurLevelMaxScore )
            {
                per = 100 * (float)m_nCurLevelScore / m_nCurLevelMaxScore;        
            }
            return SystemTips.GetTipsContent(systemTips, null, per.ToString("F2"));
        }

        public static int GetMaxChallenge()
        {
            return m_nMaxChallengeCount;
        }

        /// <summary>
        /// Each purchased time adds one to the allowance. Example: base 5, bought 2, used 4 gives 5
        /// + 2 - 4 = 3.
        /// </summary>
        public static int GetLeftChallege()
        {
            // 这里还要考虑买的
            return m_nMaxChallengeCount + m_nUsedBuyTimes - m_nChallengeCount;
        }


        /// <summary>
        /// Resets guide state, the current song, purchase settings, back-to-world data and the
        /// reward flag. Level progress, challenge count, scene data and rank lists are kept.
        /// </summary>
        public static void ClearFairyData()
        {
            m_IsReGuiding = false;
            // 对引导启作用
            m_CurGuideStep = FairyGuideStep.None;            
            
            m_CurSongId = 0;
            m_CurSongMode = SongMode.None;
            m_CurSongLevel = SongLevel.None;
            
            m_nMaxChallengeCount = 0;
            m_nDefaultBuyTimes = 0;
            m_nUsedBuyTimes = 0;
            m_BuyChallengeCost = 0;
            m_BuyChallengeCostType = Money_Type.None;

            m_DataBackToWorld = null;
            m_HasLastReward = false;
        }

        /// <summary>
        /// Also drops any partly received rank lists, so packets that arrive after this start a new
        /// list.
        /// </summary>
        public static void ClearFairySceneData()
        {
            m_nMaxLevel = 0;
            m_nStorageCount = 0;                        
            m_StrStorageRule = null;
            m_StrRankRule = null;
            m_FairyRankListArr = null;
            m_CacheListArr = null;
        }

        public static void ClearDanceResultData()
        {
            m_RandomReward = null;
            m_JoinReward = null;
        }

        /// <summary>
        /// Runs all three partial clears, then also resets the level progress, challenge count and
        /// fairy state that those clears leave alone.
        /// </summary>
        public static void ClearAllData()
        {
            ClearFairyData();
            ClearFairySceneData();
            ClearDanceResultData();
            m_nCurLevelId = 0;
            m_nCurLevelScore = 0;
            m_nCurLevelMaxScore = 0;
            m_nChallengeCount = 0;      
            m_FairyState = FairyState.None;
        }

        /// <summary>
        /// Returns null when no list has arrived yet or the type is outside the array. Otherwise it
        /// returns the stored list itself, so changes by the caller change the stored data.
        /// </summary>
        public static List<FairyRankParam> GetRankListByType( DanceGroupFairyRankType type )
        {
            List<FairyRankParam> list = null;           
            if ( null != m_FairyRankListArr )
            {
                int index = (int)type;
                if ( (index >=0) && (index < m_FairyRankListArr.Length ))
                {                    
                    list = m_FairyRankListArr[index];
                }
                
            }
            return list;
        }

        /// <summary>
        /// Callers pass the last rank score; only a positive score marks a reward as available.
        /// </summary>
        public static void SetFairyCheckReward(int lastRankScore)
        {
            //判断是否有入场券
            m_HasLastReward = (lastRankScore > 0);
        }

        public static void SetFairyStorageCount(int count)
        {
            m_nStorageCount = count;
        }

        public static void SetFairyRankRule( string rule )
        {
            m_StrRankRule = rule;
        }

        /// <summary>
        /// Loads the level cap, storage rule and purchase settings. The guide step is set to
        /// OpenLevel while the level guide is unfinished, otherwise to SceneOperator while the
        /// scene guide is unfinished; if both are finished the current step is left as it is.
        /// </summary>
        public static void SerializeFairyConfig( GameMsg_S2C_FairyConfig msg )
        {
            m_nMaxLevel = msg.m_nMaxLevel;
            m_StrStorageRule = msg.m_StrStorageRule;

            // 设置购买次数信息
            m_nMaxChallengeCount = msg.m_nDefaultChallengeCount;
            m_nDefaultBuyTimes = msg.m_nDefaultBuyTimes;
            m_nUsedBuyTimes = msg.m_nUsedBuyTimes;
            m_BuyChallengeCost = msg.m_nBuyCost;
            m_BuyChallengeCostType = (Money_Type)msg.m_nBuyCostType;

            if (!IsFinishLevelGuide())
            {
                m_CurGuideStep = FairyGuideStep.OpenLevel;
            }
            else if (!IsFinishSceneGuide())
            {
                m_CurGuideStep = FairyGuideStep.SceneOperator;
            }
        }

        /// <summary>
        /// A null info is ignored. The song is passed to RoomData only while the current room type
        /// is Fairy, so the room's song settings stay in step with the level.
        /// </summary>
        public static void SerializeFairyLevelInfo( FairyLevelInfo info )
        {
            if ( null != info )
            {
                m_CurSongId = (ushort)info.m_nMusicId;
                m_CurSongMode = (SongMode)info.m_nMode;
                m_CurSongLevel = (SongLevel)info.m_nDifficulty;

                // 这个信息很重要
                if (RoomData.RoomType == CreateRoomType.Fairy)
                {
                    RoomData.SerializeFairyRoom(m_CurSongId, m_CurSongMode, m_CurSongLevel);
                }
            }            
        }

        /// <summary>
        /// Example: type 1, a packet with 20 entries and the finish flag off leaves 20 entries in
        /// cache slot 1; the next packet with 10 entries and the flag on moves all 30 into
        /// m_FairyRankListArr[1].
        /// </summary>
        public static void SerializeFairyRank( GameMsg_S2C_FairyRank msg )
        {
            if (null != msg)
            {
                // 获取类型和数据       
                int index = msg.m_nType;
                // The fixed size of three decides which type values are accepted; any other value
                // is logged and its packet is dropped.
                if (null == m_CacheListArr)
                {
                    m_CacheListArr = new List<FairyRankParam>[3];
                }

                if ((index >= 0) && (index < m_CacheListArr.Length))
                {
                    if (null == m_CacheListArr[index])
                    {
                        m_CacheListArr[index] = new List<FairyRankParam>();
                    }
                    // 处理分割包问题
                    m_CacheListArr[index].AddRange(msg.m_RankList);
                    if (msg.m_IsFinishList)
                    {                        
                        if ( null == m_FairyRankListArr )
                        {
                            m_FairyRankListArr = new List<FairyRankParam>[3];
                        }
                        // The slot is cleared after the move so that a new rank request starts an
                        // empty list and does not add to the published one.
                        m_FairyRankListArr[index] = m_CacheListArr[index];
                        m_CacheListArr[index] = null;
                    }
                }
                else
                {
                    Debug.LogError("DanceGroupFairyData.SerializeFairyRank msg.m_nType is out of range" + msg.m_nType);
                }
            }
        }

        public static void SerializeFairyRandomReward(GameMsg_S2C_FairyRandomReward msg)
        {
            m_RandomReward = msg.m_Reward2;
        }

        /// <summary>
        /// Does nothing when the level id has not changed. On a change it posts a team chat hint,
        /// then moves to the new level with zero score and the message's total as the max score.
        /// </summary>
        public static void SerializeFairyCurLevelNotify( GameMsg_S2C_FairyCurLevelNotify msg )
        {
            if (m_nCurLevelId != msg.m_nLevelId )
            {
                string strGroupName = null;
                
                // A missing group only logs an error; the hint is still posted, with a null group
                // name.
                if (null != MyDanceGroupData.m_MyGroupInfo)
                {
                    strGroupName = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
                }
                else
                {
                    Debug.LogError("DanceGroupFairyData.SerializeFairyCurLevelNotify MyDanceGroupData.m_MyGroupInfo can not be null");
                }
                // m_nCurLevelId still holds the previous level here, so the hint names the level
                // just finished; it must run before the id is overwritten below.
                string str = SystemTips.GetTipsContent("Fairy_FinishLevelChat", null, strGroupName,
                            m_nCurLevelId.ToString());
                ChatData.AddChatHint(SystemTips.GetTipsContent("Chat_DanceActivity"), ChatChannel.Team,
                                                 str, (byte)ChatHintType.Fairy);
                m_nCurLevelId = msg.m_nLevelId;
                m_nCurLevelScore = 0;
                m_nCurLevelMaxScore = msg.m_nTotalScore;
            }            
        }


        /// <summary>
        /// Replaces the local used purchase count with the server's value after a purchase.
        /// </summary>
        public static void SerializeFairyBugChallenge( int usedBuyTimes )
        {
            m_nUsedBuyTimes = usedBuyTimes;
        }

        /// <summary>
        /// Clears used challenges and purchases only; the base allowance and default buy times stay
        /// as they are.
        /// </summary>
        public static void SerializeFairyResetZero()
        {
            m_nChallengeCount = 0;
            m_nUsedBuyTimes = 0;
        }

        /// <summary>
        /// Some steps jump to set targets, such as QuitRoom to SceneOperator and FinishGuide to
        /// None. Every other step moves to the next enum value, so the order of FairyGuideStep
        /// members defines the guide sequence.
        /// </summary>
        public static void GoToNextGuide()
        {
            if (m_CurGuideStep == FairyGuideStep.CreateTeam)
            {
                m_CurGuideStep = FairyGuideStep.StartRoom;
            }else if (m_CurGuideStep == FairyGuideStep.StartRoom)
            {
                m_CurGuideStep = FairyGuideStep.Shuffle;
            }else if (m_CurGuideStep == FairyGuideStep.CheckScore)
            {
                m_CurGuideStep = FairyGuideStep.StayRoom;
            }
            else if( m_CurGuideStep == FairyGuideStep.QuitRoom)
            {
                m_CurGuideStep = FairyGuideStep.SceneOperator;
            }
            else if (m_CurGuideStep == FairyGuideStep.SceneOperator)
            {
                m_CurGuideStep = FairyGuideStep.FinishGuide;
            }
            else if (m_CurGuideStep == FairyGuideStep.StartGuide)
            {
                m_CurGuideStep = FairyGuideStep.OpenLevel;
            }
            else if (m_CurGuideStep == FairyGuideStep.FinishGuide)
            {
                m_CurGuideStep = FairyGuideStep.None;
            }
            else
            {
                // Depends on the enum order: adding or reordering members changes which step
                // follows.
                m_CurGuideStep = m_CurGuideStep + 1;
            }
        }

        // 重置状态
        public static void ResetGuide()
        {
            m_IsReGuiding = false;
            m_CurGuideStep = FairyGuideStep.None;
        }
        // 进入状态
        public static void ReGuide()
        {
            m_IsReGuiding = true;
            m_CurGuideStep = FairyGuideStep.StartGuide;
        }


        //////////////////////////////////////////////////////////////////////////
        // 发送请求
        public static void RequestGoToFairy( BackToWorldData roomKickData )
        {
            // Saved before the request so that the data is available when the config reply is
            // handled.
            m_DataBackToWorld = roomKickData;
            // 再发送协议的时候,请求得到数据
            GameMsg_C2S_FairyConfig m_FairyConfigMsg = new GameMsg_C2S_FairyConfig();
            NetworkMgr.SendMsg(m_FairyConfigMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG);
        }

        /// <summary>
        /// No reply wait is started for the room list.
        /// </summary>
        public static void SendLobbyMsg(uint pageId, byte roomPerPage)
        {
            GameMsg_C2S_GetFairyRoomList msg = new GameMsg_C2S_GetFairyRoomList();
            msg.m_nPage = pageId;
            msg.m_nRoomPerPage = roomPerPage;
            NetworkMgr.SendMsg(msg);
        }

        /// <summary>
        /// The type is sent as a byte; GetRankListByType later looks up the result by the same enum
        /// value.
        /// </summary>
        public static void SendRankMsg( DanceGroupFairyRankType type )
        {
            GameMsg_C2S_FairyRank msgRank = new GameMsg_C2S_FairyRank();
            msgRank.m_nGroupId = (int)MyDanceGroupData.m_MyGroupId;
            msgRank.m_nType = (byte)type;
            NetworkMgr.SendMsg(msgRank);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_RANK);
        }

        public static void SendLevelInfoMsg( int levelId )
        {
            GameMsg_C2S_FairyLevelInfo m_GameMsg_C2S_FairyLevelInfo = new GameMsg_C2S_FairyLevelInfo();
            m_GameMsg_C2S_FairyLevelInfo.m_nLevel = levelId;
            NetworkMgr.SendMsg(m_GameMsg_C2S_FairyLevelInfo);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO);
        }

        public static void SendRankRuleMsg()
        {
            GameMsg_C2S_FairyRankRule m_GameMsg_C2S_RankRule = new GameMsg_C2S_FairyRankRule();
            NetworkMgr.SendMsg(m_GameMsg_C2S_RankRule);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG);
        }

        public static void SendStorageCountMsg()
        {
            GameMsg_C2S_FairyStorageCount m_GameMsg_C2S_StorageCount = new GameMsg_C2S_FairyStorageCount();
            NetworkMgr.SendMsg(m_GameMsg_C2S_StorageCount);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO);
        }

        public static void SendAwardMsg()
        {
            GameMsg_C2S_FairyAward m_GameMsg_C2S_Award = new GameMsg_C2S_FairyAward();
            NetworkMgr.SendMsg(m_GameMsg_C2S_Award);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FAIRYLAND_REWARD);
        }

        /// <summary>
        /// A normal room is sent with an empty name and password and the Fairy room type; a guide
        /// room sends only the phone OS. Both wait for the same creation reply.
        /// </summary>
        public static void SendCreateRoomMsg(bool isGuide)
        {
            if (!isGuide)
            {
                GameMsg_C2S_NewCreateRoom msgCreate = new GameMsg_C2S_NewCreateRoom();
                msgCreate.m_StrRoomName = string.Empty;
                msgCreate.m_StrRoomPwd = string.Empty;
                msgCreate.m_nRoomType = (byte)CreateRoomType.Fairy;
                msgCreate.m_nPhoneOS = (byte)CommonValue.PhoneOS;
                NetworkMgr.SendMsg(msgCreate);
            }
            else
            {
                GameMsg_C2S_NewCreateGuideRoom msgCreateGuideRoom = new GameMsg_C2S_NewCreateGuideRoom();
                msgCreateGuideRoom.m_nPhoneOS = (byte)CommonValue.PhoneOS;
                NetworkMgr.SendMsg(msgCreateGuideRoom);
            }
             MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SubCreateRoomSuc);     
        }

        /// <summary>
        /// Waits for either success or failure, so the wait ends whether or not the room can be
        /// entered.
        /// </summary>
        public static void SendEnterRoom(uint roomId)
        {
            GameMsg_C2S_NewTryEnterRoom msgEnterRoom = new GameMsg_C2S_NewTryEnterRoom();
            msgEnterRoom.m_nRoleRoomType = (byte)RoleRoomType.RJT_PLAYER;
            msgEnterRoom.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            msgEnterRoom.m_nRoomID = roomId;
            msgEnterRoom.m_nRoomType = (byte)CreateRoomType.Fairy;
            NetworkMgr.SendMsg(msgEnterRoom);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_NewCreateRoomSuc, GameMsgType.MSG_S2C_EnterRoomFail);
        }

        /// <summary>
        /// Sent without starting a reply wait.
        /// </summary>
        public static void SendCheckRewardMsg()
        {
            GameMsg_C2S_FairyCheckReward msg = new GameMsg_C2S_FairyCheckReward();
            NetworkMgr.SendMsg(msg);
        }

        public static void SendBugChallengeMsg(int times)
        {
            GameMsg_C2S_FairyBugChallenge msg = new GameMsg_C2S_FairyBugChallenge();
            msg.m_nTime = times;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes);
        }

        ///////////////////////////////////////////////////////////////////


        public static void BuyChallengeTimes(Callback requestCharge)
        {
            string strMesg = null;
            string strMaxTimes = GetMaxBuyTimes().ToString();
           
            if (CanBuyChallenge())
            {
               
                // 弹框提示
                string strUnit = SystemTips.GetTipsContent(CommonFunc.GetMoneyName(m_BuyChallengeCostType));
                strMesg = SystemTips.GetTipsContent("Fairy_AddCount_Tips", null, m_BuyChallengeCost.ToString(),
                    strUnit, m_nUsedBuyTimes.ToString(), strMaxTimes);
                TipsBoxMgr.ShowYesNoTipsBox(strMesg, JudgeBuyChallengeTimes, requestCharge != null ? new CallBKNoData(requestCharge) : null);
            }
            else
            {
                strMesg = SystemTips.GetTipsContent("Fairy_AddCount_Full", null, strMaxTimes);
                TipsBoxMgr.ShowOKTipsBox(strMesg);
            }
        }

        /// <summary>
        /// Inclusive range in enum order; every step declared between SetOptions and QuitRoom
        /// counts as a room guide step.
        /// </summary>
        public static bool IsFairyRoomGuide()
        {
            return m_CurGuideStep >= FairyGuideStep.SetOptions && m_CurGuideStep <= FairyGuideStep.QuitRoom;
        }

        /// <summary>
        /// Puts the cost into one of three price slots by currency type and compares it with the
        /// player's Pt, Money and PtBind. Example: cost 20 in MB gives PayInfo(20, 0, 0). Nothing
        /// is paid unless data casts to a Callback.
        /// </summary>
        private static void JudgeBuyChallengeTimes(object data)
        {
            PlayerBase pPlayer = CommonLogicData.MainPlayer;
            if ( (null != pPlayer) && (null != pPlayer.RoleAttr) )
            {
                PlayerAttr attr = pPlayer.RoleAttr;
                if ( null != attr)
                {
                    uint pt = 0;
                    uint money = 0;
                    uint mb_bind = 0;
                    // A negative cost, or a currency outside the three cases, leaves all price
                    // slots at zero.
                    if (m_BuyChallengeCost >= 0)
                    {
                        switch (m_BuyChallengeCostType)
                        {
                            case Money_Type.MB:
                                pt = (uint)m_BuyChallengeCost;
                                break;
                            case Money_Type.GoldCoin:
                                money = (uint)m_BuyChallengeCost;
                                break;
                            case Money_Type.MBbind:
                                mb_bind = (uint)m_BuyChallengeCost;
                                break;
                            default:                              
                                break;
                        }
                    }
                    else
                    {
                        Debug.LogError("DanceGroupFairyCtrl.BuyChallengeCount. DanceGroupFairyData.m_BuyChallengeCost must larger than 0");
                    }
                    Callback requestCharge = data as Callback;
                    if (null != requestCharge)
                    {
                        PayUtility.OnPayOff(new PayInfo(pt,money, mb_bind),
                                            new PayInfo(attr.Pt, attr.Money, attr.PtBind),
                                             requestCharge,
                                             OnBuyChallengeTimes);            
                    }                    
                }
                else
                {
                    Debug.LogError("DanceGroupFairyCtrl.BuyChallengeCount attr can not be null");
                }
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.BuyChallengeCount gtPlayercan not be null");
            }
        }

        /// <summary>
        /// Each confirmed payment buys exactly one challenge time.
        /// </summary>
        private static void OnBuyChallengeTimes(object o)
        {
            SendBugChallengeMsg(1);
        }

        /// <summary>
        /// A valid VIP with privilege info for its level replaces the default rather than adding to
        /// it. Example: default 2 and VIP value 5 gives 5.
        /// </summary>
        private static int GetMaxBuyTimes()
        {
            int buyTimes = m_nDefaultBuyTimes;
            CVIPInfo VIPInfo = VIPData.Instance.VIPInfo;
            if (VIPInfo != null && VIPInfo.m_bValid)
            {
                CVIPPrivilegeInfo vipPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(VIPInfo.m_nLevel);
                // 当前有特权，就直接设置
                if (vipPrivilegeInfo != null)
                {
                    buyTimes = (int)vipPrivilegeInfo.m_nFairyChallengeCount;
                }
            }
            return buyTimes;
        }
    }
}
