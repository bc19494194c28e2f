/*
 * Keeps the client's state for one recording studio in static fields and drives its roles, seats
 * and animations. SerializeStudio fills this state from a server message and creates role objects
 * for guests and NPCs. CreateStudioPlayer and CreateStudioNPC then build the physics of those
 * roles as coroutines. Players who join later go through EnterStudioPlayer, or through a
 * seat-keyed cache that CreateCacheRoomPlayer empties once the studio scene exists. Each role's
 * seat is the m_Position byte of its entry in a dictionary keyed by role id, and mGroupActionIndex
 * records which group action is active. Most state changes end in ResetMulitCamera, and QuitStudio
 * clears everything through DestroyStudio before returning to the world.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Couple;


namespace PrideLor.Client.Logic.Studio
{
    public class StudioData 
    {
        public delegate void CallBack();
        /// <summary>
        /// Raised by ResetMulitCamera with no arguments; subscribers run before the role scale is
        /// set back to 1.
        /// </summary>
        public static event CallBack CallBackEvent;           //摄像机中心相关

        public static uint m_StudioId = 0;                    //录制单元Id号码（服务器发的）
        public static string m_StudioName = string.Empty;     //录制单元名字

        public static StudioType m_StudioType = StudioType.None;      //录制单元类型（服务器发的）            

        /// <summary>
        /// OutStudioPlayer and QuitStudio wait one yield at a time while this is true, so whatever
        /// sets it must clear it or those coroutines never go further.
        /// </summary>
        public static bool m_IsCreatingStudio = false;       //是否正在录制
        /// <summary>
        /// The entry for the local main player, found by SerializeStudio. SwitchState,
        /// AddSingleAction and UpdatePlayerState read it directly, so it must be set before they
        /// run.
        /// </summary>
        public static StudioPlayerInfo m_Me = null;           //录制的主角自己

        /// <summary>
        /// Backing field. SetGuestLayer and SetPlayerScale read it directly, so they do not trigger
        /// the setter's side effects.
        /// </summary>
        static StudioState m_StudioState = StudioState.Free;
        /// <summary>
        /// Every assignment, even of the value already held, moves each guest between the normal
        /// and studio layers and resets the camera and role scale. Assign it only when those side
        /// effects are wanted.
        /// </summary>
        public static StudioState StudioState
        {
            get { return m_StudioState; }
            set
            {
                m_StudioState = value;
                SetAllGuestLayer();
                ResetMulitCamera();
            }
        }

        public static float m_StudioTimeRemain = 0;			// 录制倒计时
        public static ushort m_StudioCurtainID = 0;			// 帷幕ID
        /// <summary>
        /// Set by SwitchState to whether the state is Ready at the end of that call;
        /// OutStudioPlayer replays the group action only while this is true.
        /// </summary>
        public static bool m_StudioBegin = false;

        /// <summary>
        /// Last visibility passed to ShowPlayerTitles.
        /// </summary>
        public static bool m_ShowTitle = true;
        public static bool m_ShowPetTitle = true;

        /// <summary>
        /// True for the studio types that seat several roles together (Multiple, Lover and Star);
        /// Single, None and any other value give false.
        /// </summary>
        public static bool BeginGroup
        {
            get
            {
                switch (m_StudioType)
                {
                    case StudioType.Single:
                        return false;
                    case StudioType.Multiple:
                        return true;
                    case StudioType.Lover:
                        return true;
                    case StudioType.Star:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Every role in the studio, guests and NPCs alike, keyed by role id. NPC entries use their
        /// index in the server's NPC list as the key. The entry's m_Position is its seat.
        /// </summary>
        static Dictionary<uint, StudioPlayerInfo> mStudioPlayerDic = new Dictionary<uint, StudioPlayerInfo>();
        // 预加载信息
        public static List<PlayerBase> m_StudioPlayer = new List<PlayerBase>();
        // 已拥有的集体动作
        public static List<ushort> m_OwnedGroupAction = new List<ushort>();
        // 进入直播间时缓存玩家数据
        static Dictionary<int, StudioPlayerInfo> mCachePlayer = new Dictionary<int, StudioPlayerInfo>();
        // 创建角色缓存
        static List<StudioPlayerInfo> mCacheNPC = new List<StudioPlayerInfo>();

        // 单人动作的索引
        static byte mIndividualIndex = 0;
        // 多人动作的索引
        static byte mGroupActionIndex = 0;
		
       
    

#region 个人角色大小相关
        // 角色缩放比例
        static float m_RoleScale = 1f;
        // 角色最小缩放值
        static float m_MinScale = 0.5f;
        // 角色最大缩放值
        static float m_MaxScale = 2.5f;
#endregion
        /// <summary>
        /// Rebuilds the studio from a server message. It copies the header fields, creates an entry
        /// for each guest, records the owned group actions and creates NPC entries. Guest role
        /// objects other than the main player are only created here and queued in m_StudioPlayer;
        /// CreateStudioPlayer builds their physics later, and CreateStudioNPC does the same for
        /// NPCs from mCacheNPC. A null message only logs and leaves the previous state as it was.
        /// </summary>
        public static void SerializeStudio(StudioMsgInfo studioMsgInfo)
        {
            if (studioMsgInfo == null)
            {
                Debug.Log("Serialzie Studio Error: studioMsgInfo is null");
                return;
            }
            // The dictionary is cleared before the state is set to Free, so the setter's pass over
            // guests finds no entries.
            mStudioPlayerDic.Clear();
            m_StudioId = studioMsgInfo.m_nStudioId;
            m_StudioName = studioMsgInfo.m_strStudioName;
            m_StudioType = (StudioType)studioMsgInfo.m_nStudioType;
            m_StudioTimeRemain = studioMsgInfo.m_nStudioTimeRemain;
            m_StudioCurtainID = studioMsgInfo.m_StudioCurtainID;
            StudioState = StudioState.Free;

            List<StudioMsgPlayer> msgList = studioMsgInfo.m_GuestList;
            int msgLength = msgList.Count;
            //创建演示玩家
            for (int i = 0; i < msgLength; i++)
            {
                StudioMsgPlayer player = msgList[i];
                if (player != null)
                {
                    StudioPlayerInfo info = new StudioPlayerInfo();
                    info.m_nRoleId = player.m_nRoleId;
                    info.m_strRoleName = player.m_strRoleName;
                    info.m_Position = player.m_nPos;
                    info.m_bHost = player.m_bHost;
                    info.m_State = player.m_State;
                    info.m_bIsVip = player.m_bIsVip;
                    info.m_VipLevel = player.m_VipLevel;

                    // The entry is added before the main-player check so that the check finds it
                    // in the dictionary; a repeated role id replaces the earlier entry.
                    AddStudioPlayer(info);

                    PlayerBase newPlayer = null;
                    // A guest with a positive id that is the local main player becomes m_Me. The
                    // reference test below then reuses the existing main player object instead of
                    // creating a second one.
                    if (info.m_nRoleId > 0 &&
                        CommonLogicData.IsMainPlayer(info.m_nRoleId)&&
                        mStudioPlayerDic.ContainsKey(info.m_nRoleId))
                    {
                        m_Me = mStudioPlayerDic[info.m_nRoleId];
                    }
                    // 主角已创建
                    if (m_Me==info)
                    {
                        newPlayer = CommonLogicData.MainPlayer;
                        if (newPlayer != null)
                        {
                            if (newPlayer.RoleAttr != null && newPlayer.RoleTitle != null)
                            {
                                // Medal icons stay hidden while in the studio; DestroyStudio turns
                                // them back on.
                                newPlayer.RoleTitle.EnableMedalIcons(false);
                            }
                        }
                    }
                    // 主角未创建  
                    else
                    {
                        // 创建角色 
                        if (CommonLogicData.UnityLogic != null)
                            newPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(player.GetBriefAttr(), true, player.m_ItemPacket, player.m_GenePacket);
                        // The role is queued even when creation returned null or UnityLogic was
                        // absent; CreateStudioPlayer logs an error for such null items.
                        m_StudioPlayer.Add(newPlayer);
                    }
                    info.m_Player = newPlayer;
                }
                else
                {
                    Debug.LogError("StudioData SerializeStudio failed.StudioMsgPlayer can not be null.");
                }
            }
            // 拥有的集体动作Id
            List<ushort> groupActionList = studioMsgInfo.m_OwnedGroupAction;
            int gLength = groupActionList.Count;
            for (int i = 0; i < gLength; i++)
            {
                // AddOwnedGroupAction skips ids that are already held, so a repeated id in the
                // message is stored once.
                AddOwnedGroupAction(groupActionList[i]);
            }
            mCacheNPC.Clear();
            //创建NPC
            int npcCount = studioMsgInfo.m_NPCList.Count;
            for (int i = 0; i < npcCount; ++i)
            {
                StudioMsgNPCInfo npcSmallInfo = studioMsgInfo.m_NPCList[i];
                StudioPlayerInfo cloths = new StudioPlayerInfo();
                cloths.SetCloths(npcSmallInfo.m_strFace, npcSmallInfo.m_strHair, npcSmallInfo.m_strCloth, npcSmallInfo.m_strGloves, npcSmallInfo.m_strHeadwear,
                    npcSmallInfo.m_strRighthand, npcSmallInfo.m_strLefthand, npcSmallInfo.m_strShoes, npcSmallInfo.m_strShoulders, 
                    npcSmallInfo.m_strSuit, npcSmallInfo.m_strLeg);
                // The NPC's index in the list serves as its role id, both here and in its brief
                // attributes below.
                cloths.m_nRoleId = (uint)i;
                cloths.m_strRoleName = npcSmallInfo.m_strName;
                cloths.m_bHost = false;
                // Seats continue after the entries already present. With one guest at seat 0,
                // three NPCs get seats 1, 2 and 3, because each NPC is added before the next count
                // is taken.
                cloths.m_Position = (byte)mStudioPlayerDic.Count;
                cloths.m_PlayerType = StudioPlayerType.NPC;
                BriefAttr briefAttr = npcSmallInfo.GetBriefAttr();
                // Without brief attributes the NPC still gets an entry and a seat, but no role
                // object, so CreateStudioNPC skips it.
                if (briefAttr != null)
                {
                    briefAttr.m_nRoleID = (uint)i;
                    if (CommonLogicData.UnityLogic != null)
                        cloths.m_Player = 
                            CommonLogicData.UnityLogic.CreateRoleLogic(briefAttr, true, null, null);
                }
                AddStudioPlayer(cloths);
                mCacheNPC.Add(cloths);
            }
            // 星光璀璨男女搭配
            if (m_StudioType == StudioType.Star && m_Me != null)
            {
                bool isMainPlayerBoy = m_Me.m_Player.RoleAttr.IsBoy;
                if (isMainPlayerBoy)
                {
                    StudioPlayerInfo player = GetFirstOppositeSexNPC(isMainPlayerBoy);
                    if (player != null)
                    {
                        // Whoever holds seat 1 takes the partner's old seat, so no two share one.
                        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
                        {
                            if (info != null && info != m_Me && info.m_Position == 1)
                            {
                                info.m_Position = player.m_Position;
                            }
                        }
                        m_Me.m_Position = 1;
                        player.m_Position = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前录制单元里与玩家性别相反的第一个NPC
        /// </summary>
        /// <param name="hostSex"></param>
        /// <returns></returns>
        static StudioPlayerInfo GetFirstOppositeSexNPC(bool hostSex)
        {
            // Returns the first match in dictionary enumeration order. NPCs without a role object
            // are skipped, and null means no NPC of the opposite sex was found.
            foreach (KeyValuePair<uint, StudioPlayerInfo> pair in mStudioPlayerDic)
            {
                if (pair.Value.m_PlayerType == StudioPlayerType.NPC && pair.Value.m_Player != null && pair.Value.m_Player.RoleAttr.IsBoy != hostSex)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// 录制单元中玩家的角色创建
        /// </summary>
        /// <returns></returns>
        public static IEnumerator CreateStudioPlayer()
        {
            // Starts physics creation for every queued guest except the main player, who already
            // exists. After each yield it advances every unfinished creation by one step, until
            // all have finished, so guests load side by side rather than one after another.
            List<IEnumerator> createlist = new List<IEnumerator>();
            int playerCount = m_StudioPlayer.Count;
            for (int i = 0; i < playerCount; i++)
            {
                PlayerBase newPlayer = m_StudioPlayer[i];
                if (newPlayer != null)
                {
                    if (!CommonLogicData.IsMainPlayer(newPlayer.RoleAttr.RoleID))
                    {
                        IEnumerator itor = newPlayer.CreatePhysics(true, PhysicsType.isFullBody);
                        createlist.Add(itor);
                    }
                }
                else
                {
                    Debug.LogError("StudioData CreateStudioPlayer failed.NewPlayer can not be null.");
                }
            }
            while (createlist.Count != 0)
            {
                yield return null;
                for (int i = 0; i < createlist.Count; i++)
                {
                    if (!createlist[i].MoveNext())
                    {
                        createlist.RemoveAt(i);
                    }
                }
            }
        }
        public static IEnumerator CreateStudioNPC()
        {
            // Unlike CreateStudioPlayer, this builds NPCs one after another: each creation runs to
            // completion, yielding between its steps, before the next starts. Each NPC uses the
            // clothing set in SerializeStudio, and the cache is cleared once all are done.
            int npcCount = mCacheNPC.Count;
            for (int i = 0; i < npcCount; i++)
            {
                StudioPlayerInfo info = mCacheNPC[i];
                if (info != null)
                {
                    PlayerBase newPlayer = info.m_Player;
                    //NPC不会是主角
                    if (newPlayer != null && !CommonLogicData.IsMainPlayer(newPlayer.RoleAttr.RoleID))
                    {
                        IEnumerator itor = newPlayer.CreatePhysics(true, info.m_Cloths);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                else
                {
                    Debug.LogError("StudioData CreateStudioNPC failed.PlayerBase can not be null.");
                }
            }
            mCacheNPC.Clear();
        }

        /// <summary>
        /// 玩家进入直播间明细
        /// </summary>
        /// <param name="msgPlayer"></param>
        public static void EnterStudioPlayer(StudioMsgPlayer msgPlayer)
        {
            // A join is ignored once the studio already holds more than four entries, NPCs
            // included, so at most five entries are kept.
            if (mStudioPlayerDic.Count > 4)
            {
                return;
            }
            PlayerBase newPlayer = null;
            if (CommonLogicData.UnityLogic != null)
                newPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(msgPlayer.GetBriefAttr(), true, msgPlayer.m_ItemPacket, msgPlayer.m_GenePacket);

            if (newPlayer != null)
            {
                StudioPlayerInfo info = new StudioPlayerInfo();
                info.m_nRoleId = msgPlayer.m_nRoleId;
                info.m_strRoleName = msgPlayer.m_strRoleName;
                info.m_bHost = msgPlayer.m_bHost;
                info.m_Player = newPlayer;
                info.m_State = msgPlayer.m_State;
                info.m_bIsVip = msgPlayer.m_bIsVip;
                info.m_VipLevel = msgPlayer.m_VipLevel;
                // Choosing the seat: the host always takes 0. With a host present the newcomer
                // takes the current count; for example, host at 0 and guests at 1 and 2 give seat
                // 3. Without a host, seat 0 is kept free, so guests at 1 and 2 (count 2) give seat
                // 3 as count plus one.
                if (info.m_bHost)
                {
                    info.m_Position = 0;
                }
                else if (HostInStudio())
                {
                    info.m_Position = (byte)(mStudioPlayerDic.Count);
                }
                else
                {
                    info.m_Position = (byte)(mStudioPlayerDic.Count + 1);
                }
                ChatData.AddChatHint(ChatChannel.Studio, SystemTips.GetTipsContent("Studio_TipEnterStudioPlayer", string.Empty, info.m_strRoleName));

                AddStudioPlayer(info);

                // If the studio scene is already loaded, the newcomer is placed and its physics
                // started now. Otherwise the entry is cached by seat for CreateCacheRoomPlayer to
                // finish later.
                if (CommonLogicData.CurrentSceneBehaviour != null)
                {
                    IStudioScene studioScene = GetStudioScene();
                    if (studioScene != null)
                    {
                        studioScene.NewPlayerEnter(info, true);
                        MainCoroutine.mainCoroutine.StartCoroutine(newPlayer.CreatePhysics(true, PhysicsType.isFullBody));
                    }
                    else
                    {
                        mCachePlayer.Add(info.m_Position, info);
                    }
                }
                else
                {
                    mCachePlayer.Add(info.m_Position, info);
                }
            }
            // Runs even when the join was ignored or role creation failed.
            ResetMulitCamera();
        }
        /// <summary>
        /// 创建直播间时创建缓存中的角色
        /// </summary>
        public static void CreateCacheRoomPlayer()
        {
            // Empties the cache of players that EnterStudioPlayer stored before the scene existed.
            // Physics creation starts for each of them even if the scene component is still
            // missing, and the cache is cleared afterwards.
            foreach (KeyValuePair<int, StudioPlayerInfo> pair in mCachePlayer)
            {
                PlayerBase newPlayer = pair.Value.m_Player;
                if (CommonLogicData.CurrentSceneBehaviour != null)
                {
                    IStudioScene studioScene = GetStudioScene();
                    if (studioScene != null)
                    {
                        studioScene.NewPlayerEnter(pair.Value, true);
                    }
                }
                MainCoroutine.mainCoroutine.StartCoroutine(newPlayer.CreatePhysics(true, PhysicsType.isFullBody));
            }
            mCachePlayer.Clear();

        }
        /// <summary>
        /// 玩家遵退直播间
        /// </summary>
        /// <param name="roleId"></param>
        public static IEnumerator OutStudioPlayer(uint roleId)
        {
            // Leaving waits until studio creation has finished, so the seat changes below do not
            // mix with that build.
            while (m_IsCreatingStudio)
            {
                yield return null;
            }
            // The main player's own departure is skipped here; only other roles are removed and
            // announced.
            if (!CommonLogicData.IsMainPlayer(roleId))
            {
                StudioPlayerInfo info = GetStudioPlayer(roleId);
                if (info != null)
                {
                    // Seats are compacted before the entry is removed: a guest leaving seat 1
                    // moves guests at 2 and 3 down to 1 and 2. The entry is removed, and its role
                    // object destroyed over several frames, only when it has a role object.
                    RefreshPlayerPos(info.m_Position, info.m_bHost);
                    PlayerBase newPlayer = info.m_Player;
                    if (newPlayer != null)
                    {
                        RemoveStudioPlayer(roleId);
                        MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(newPlayer));
                    }
                }
                // Called whether or not the role was found, so the scene applies the seats again
                // for the current state and group action.
                ChangePlayerPosition(StudioState);
                if (info != null)
                {
                    ChatData.AddChatHint(ChatChannel.Studio, SystemTips.GetTipsContent("Studio_TipOutStudioPlayer", string.Empty, info.m_strRoleName));
                }
            }
            // A group action in progress is replayed, so its clips are loaded again for the new
            // set of seats and sexes.
            if (m_StudioBegin && mGroupActionIndex != 0)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(PlayGroupAnimation(mGroupActionIndex));
            }
            ResetMulitCamera();
        }
        /// <summary>
        /// Steps the role's destroy routine to completion, yielding between steps; a null role ends
        /// at once.
        /// </summary>
        static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
        {
            if (newPlayer != null)
            {
                IEnumerator itor = newPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// When the host leaves, nothing shifts and seat 0 stays free for a host. Only a guest's
        /// departure moves every higher seat down by one.
        /// </summary>
        static void RefreshPlayerPos(byte pos, bool isHost)
        {
            if (!isHost)
            {
                foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
                {
                    if (info.m_Position > pos)
                    {
                        info.m_Position--;
                    }
                }
            }
        }
        /// <summary>
        /// 名字特效显示与隐藏
        /// </summary>
        /// <param name="bShow"></param>
        public static void ShowPlayerTitles(bool bShow)
        {
            // The chosen visibility is stored; roles without a title object are skipped.
            m_ShowTitle = bShow;
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                PlayerBase player = info.m_Player;
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(bShow);
                }
            }
        }

        /// <summary>
        /// 切换直播间状态，单人 多人动作
        /// </summary>
        public static void SwitchState()
        {
            // 单人动作
            bool isClick = true;
            // isClick decides whether the main player starts or drops single animation. A host
            // starts it when the studio is Free. A guest starts it when its own state is 0, which
            // AllReady does not count as ready.
            if (m_Me.m_bHost)
            {
                bool isFree = StudioState == StudioState.Free;// 主角是房主
                isClick = isFree ? true : false;
            }
            else
            {
                bool isFree = (m_Me.m_State == 0);// 主角是普通玩家  0解析下是准备状态
                isClick = isFree ? true : false;
            }

            // 播放单人
            if (isClick)
            {
                ChangePlayerPosition(StudioState);
                MainCoroutine.mainCoroutine.StartCoroutine(LoadSingleAnimation());
            }
            // 取消单人播放动作
            else
            {
                // Removal happens at once, so the loading indicator is shown and hidden around it
                // within this call.
                LoadingMgr.ShowLoading(true);
                RemoveSingleAction();
                LoadingMgr.ShowLoading(false);
            }

            // 更改单人多人状态
            if (StudioState == StudioState.Free && m_StudioBegin)
            {
                if (mGroupActionIndex != 0)
                {
                    RemoveGroupAction();
                    PlayerDefaultAnimation();
                }
                ChangePlayerPosition(StudioState);
            }
            // m_StudioBegin ends true only when the state is Ready at this point.
            bool animBegin = (StudioState == StudioState.Ready) ? true : false;
            m_StudioBegin = animBegin;
        }
        /// <summary>
        /// 回到录制单元
        /// </summary>
        public static void ReturnToStudio()
        {
            // Replays the remembered group action; index 0 means none is active, so nothing is
            // played.
            if (mGroupActionIndex != 0)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(PlayGroupAnimation(mGroupActionIndex));
            }
        }
        /// <summary>
        /// 改变预留的位置
        /// </summary>
        /// <param name="state"></param>
        public static void ChangePlayerPosition(StudioState state)
        {
            IStudioScene studioScene = GetStudioScene();
            if (studioScene != null)
            {
                // 直播间单人预留位置
                if (state == StudioState.Free || mGroupActionIndex == 0)
                {
                    studioScene.ResetPlayerPostion();
                }
                // 直播间站位
                else
                {
                    studioScene.PlayGroupActionPostion();
                }
            }
        }

        /// <summary>
        /// 改变录制单元自己的状态，单人动作
        /// </summary>
        public static IEnumerator LoadSingleAnimation()
        {
            // Switches to single animation. Group animations are removed, clips for the main
            // player's sex are loaded (the Star variant in Star studios), and single animations
            // are added. If a group action was active, every role returns to its default animation
            // and the index is cleared to 0.
            LoadingMgr.ShowLoading(true);
            RemoveGroupAction();
            // 是否是男孩
            bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;

            List<string> singleAction = StudioInfoMgr.GetSingleActionList();
            
            IEnumerator itor = AnimationLoader.LoadStudioSceneSingleAnimation(singleAction, isBoy, m_StudioType == StudioType.Star);
            while (itor.MoveNext())
            {
                yield return null;
            }
            AddSingleAction();

            if (mGroupActionIndex != 0)
            {
                PlayerDefaultAnimation();
                mGroupActionIndex = 0;
            }
            LoadingMgr.ShowLoading(false);
            // Guest layers are applied again for the current state, and the camera reset comes one
            // yield later.
            SetAllGuestLayer();
            yield return 2;
            ResetMulitCamera();
        }

        /// <summary>
        /// 回归默认动作
        /// </summary>
        static void PlayerDefaultAnimation()
        {
            // Roles without a studio style are skipped.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info != null)
                {
                    PlayerStudioStyle style = info.CurrentStudioStyle;
                    if (style != null)
                    {
                        style.PlayerDefaultAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// 返回当前玩家的性别
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static Sex_Type GetPlayerSexType(PlayerBase player)
        {
            // Normally this is the role's own sex. In a Lover studio, when the player has a couple
            // with a non-zero m_nSmallRoleId, the role with that id counts as Female and every
            // other role as Male, whatever their actual sex. With a zero id the actual sex is
            // kept.
            Sex_Type type = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
            if (m_StudioType == StudioType.Lover && CoupleData.m_HasCouple)
            {
                CoupleInfo couple = CoupleData.m_MyCoupleInfo;
                if (couple != null && couple.m_nSmallRoleId != 0)
                {
                    if (couple.m_nSmallRoleId == player.RoleAttr.RoleID)
                    {
                        type = Sex_Type.Female;
                    }
                    else
                        type = Sex_Type.Male;
                }
            }
            return type;
        }
        /// <summary>
        /// 玩家播放集体舞蹈
        /// </summary>
        /// <param name="index"></param>
        public static IEnumerator PlayGroupAnimation(byte index)
        {
            // Loads and starts group action index for every role. Each clip name is the male or
            // female prefix plus the group action's name for that role's seat. In a Lover studio
            // the seat is replaced by 0 for Male and 1 for Female, so the two partners always get
            // the clips for those two seats.
            RemoveGroupAction();
            List<string> groupActions = new List<string>();// 集体动作列表
            // 集体动作 加载多人预留位置
            foreach (KeyValuePair<uint, StudioPlayerInfo> kvp in GetStudioPlayers())
            {
                Sex_Type sexType = GetPlayerSexType(kvp.Value.m_Player);
                string gender = sexType == Sex_Type.Male ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;
                byte pos = kvp.Value.m_Position;
                if (m_StudioType == StudioType.Lover)
                {
                    pos = (byte)(sexType == Sex_Type.Male ? 0 : 1);
                }
                string clipName = gender + StudioInfoMgr.GetGroupActionNameByPos(index, pos);
                groupActions.Add(clipName);
            }
            IEnumerator itor = AnimationLoader.LoadStudioSceneGroupAnimation(groupActions);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The index is stored before ChangePlayerPosition so that it picks group-action seats
            // instead of single ones, unless the state is Free. The styles then add and play the
            // group animation.
            mGroupActionIndex = index;
            ChangePlayerPosition(StudioState);
            AddGroupAction(index);
            // 播放多人动作
            ChangeGroupAction(index);
            yield return 2;
            ResetMulitCamera();
        }
        /// <summary>
        /// 单人动作，三个小恋人分别播放不同的单人动作
        /// </summary>
        /// <returns></returns>
        public static IEnumerator ChangeIndividualAction()
        {
            // 星光璀璨 三个NPC播放
            if (m_StudioType == StudioType.Star)
            {
                // In a Star studio each NPC gets a copy of the shared single-action index. Every
                // NPC therefore starts from the same value and none of them advances it; one yield
                // separates each NPC.
                foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
                {
                    if (info != null && info.m_PlayerType == StudioPlayerType.NPC)
                    {
                        byte index = mIndividualIndex;
                        PlayerStudioStyle style = info.CurrentStudioStyle;
                        if (style != null)
                        {
                            style.PlayNextAnimation(ref index);
                        }
                        yield return 2;
                    }
                }
            }
            if (m_Me != null)
            {
                PlayerStudioStyle style = m_Me.CurrentStudioStyle;
                if (style != null)
                {
                    // Only the main player passes the shared index by reference, so whatever its
                    // style does to the index is where the next call starts.
                    style.PlayNextAnimation(ref mIndividualIndex);
                }
                yield return 2;
                ResetMulitCamera();
            }

        }

        /// <summary>
        /// 更改集体动作
        /// </summary>
        /// <param name="mIndex"></param>
        public static void ChangeGroupAction(byte mIndex)
        {
            // Plays group action mIndex on every role's style, passing the entry and the studio
            // type; roles without a style are skipped. PlayGroupAnimation calls AddGroupAction
            // before this.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info != null)
                {
                    PlayerStudioStyle style = info.CurrentStudioStyle;
                    if (style != null)
                    {
                        style.PlayerGroupAnimation(mIndex, info, m_StudioType);
                    }
                }
            }
        }
        /// <summary>
        /// 进入多人模式，在添加读动画，并根据索引播放对打
        /// </summary>
        /// <param name="index"></param>
        public static void AddGroupAction(byte index)
        {
            // Registers group action index with every role's style. PlayGroupAnimation calls this
            // after loading the clips and before ChangeGroupAction.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info != null)
                {
                    PlayerStudioStyle style = info.CurrentStudioStyle;
                    if (style != null)
                    {
                        style.AddGroupAnimation(index, info, m_StudioType);
                    }
                }
            }
        }
        /// <summary>
        /// 移除单人动作预留位置
        /// </summary>
        static void RemoveSingleAction()
        {
            // Asks every role's style to drop its single animation; SwitchState uses this when the
            // main player stops single animation.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info != null)
                {
                    PlayerStudioStyle style = info.CurrentStudioStyle;
                    if (style != null)
                    {
                        style.RemoveIndividualAnimation();
                    }
                }
            }
        }
        /// <summary>
        /// 移除多人动作
        /// </summary>
        static void RemoveGroupAction()
        {
            // Asks every role's style to drop its group animation. LoadSingleAnimation and
            // PlayGroupAnimation call it before loading new clips, and SwitchState calls it when
            // going back to Free.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info != null)
                {
                    PlayerStudioStyle style = info.CurrentStudioStyle;
                    if (style != null)
                    {
                        style.RemoveGroupAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// 加载角色的单人动作
        /// </summary>
        public static void AddSingleAction()
        {
            // The main player's style is used directly, so m_Me must be set and must have a style.
            // In a Star studio, NPCs with a style also get single animation, matching the NPC pass
            // in ChangeIndividualAction.
            PlayerStudioStyle style = m_Me.CurrentStudioStyle;
            style.AddIndividualAnimation();
            if (m_StudioType == StudioType.Star)
            {
                foreach (StudioPlayerInfo npcInfo in mStudioPlayerDic.Values)
                {
                    if (npcInfo.m_PlayerType == StudioPlayerType.NPC)
                    {
                        PlayerStudioStyle nStyle = npcInfo.CurrentStudioStyle;
                        if (nStyle != null)
                        {
                            nStyle.AddIndividualAnimation();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 改变直播间帷幕
        /// </summary>
        public static void ChangeCurtain()
        {
            // Moves to the next curtain in sequence for the current studio type; nothing happens
            // when no studio scene is loaded.
            IStudioScene studioScene = GetStudioScene();
            if (studioScene != null)
            {
                studioScene.ToSequenceCurtain(m_StudioType);
            }
        }
        //根据帷幕ID
        public static void ChangeCurtain(byte index)
        {
            // Sets the curtain chosen by index for the current studio type; nothing happens when
            // no studio scene is loaded.
            IStudioScene studioScene = GetStudioScene();
            if (studioScene != null)
            {
                studioScene.ChangeCurtain(m_StudioType, index);
            }
        }
        //获得当前的帷幕ID
        public static ushort GetNextCurtainID()
        {
            // Returns 0 when no studio scene is loaded.
            IStudioScene studioScene = GetStudioScene();
            if (studioScene != null)
            {
                return studioScene.GetNextCurtainID();
            }
            return 0; // 没有id=0的帷幕
        }
        /// <summary>
        /// 退出录制单元
        /// </summary>
        /// <returns></returns>
        public static IEnumerator QuitStudio()
        {
            // Waits for studio creation to finish, clears all studio state, then returns to the
            // world and opens the studio creation screen.
            while (m_IsCreatingStudio)
            {
                yield return null;
            }
            //玩家返回世界前往录制单元创建界面
            PrideLor.Client.Common.BackToWorldData dataBTW = new PrideLor.Client.Common.BackToWorldData();
            DestroyStudio();
            if (CommonLogicData.UnityLogic != null)
            {
                IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_studio_create, dataBTW);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        /// <summary>
        /// 是否是房主
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static bool IsHost(uint roleId)
        {
            // False when the role is not in the studio.
            bool result = false;
            StudioPlayerInfo info = GetStudioPlayer(roleId);
            if (info != null)
            {
                result = info.m_bHost;
            }
            return result;
        }

        /// <summary>
        /// 解散录制
        /// </summary>
        public static void DestroyStudio()
        {
            // Resets the studio header and releases the roles. The main player is kept but
            // restored: title and medal icons on, rotation and position zeroed, title scale 1, and
            // body scale 1, or 1.058 for a boy. Every other role object is destroyed over several
            // frames. The collections are cleared only after the loop, which enumerates the
            // dictionary.
            m_StudioId = 0;
            m_StudioName = string.Empty;
            m_Me = null;
            mIndividualIndex = 0;
            m_StudioBegin = false;
            m_StudioType = StudioType.None;
            // 释放录制创建的角色物件
            foreach (uint roleId in mStudioPlayerDic.Keys)
            {
                StudioPlayerInfo info = mStudioPlayerDic[roleId];
                PlayerBase player = info.m_Player;
                if (info != null && player != null)
                {
                    if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                    {
                        player.RoleTitle.EnableTitle(true);
                        player.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                        player.transform.position = Vector3.zero;
                        player.transform.localScale = Vector3.one;
                        if (player.RoleAttr.IsBoy)
                        {
                            player.transform.localScale = Vector3.one * 1.058f;
                        }
                        player.RoleTitle.EnableMedalIcons(true);
                        player.RoleTitle.ResetTransformTitleScale(1f);
                        continue;
                    }
                    else
                    {
                        info = null;
                        MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(player));
                    }
                }
            }
            m_StudioPlayer.Clear();
            mStudioPlayerDic.Clear();
            m_OwnedGroupAction.Clear();
            mCacheNPC.Clear();
        }

        public static StudioPlayerInfo GetStudioPlayer(uint roleId)
        {
            // Null when the role id is not present.
            if (mStudioPlayerDic.ContainsKey(roleId))
            {
                return mStudioPlayerDic[roleId];
            }
            return null;
        }

        public static StudioPlayerInfo GetPlayerInfoByPos(byte pos)
        {
            StudioPlayerInfo info = null;
            // Scans every entry and keeps the last one at that seat, so if two share a seat the
            // later one in enumeration order is returned; null if the seat is empty.
            foreach (KeyValuePair<uint, StudioPlayerInfo> kvp in mStudioPlayerDic)
            {
                if (kvp.Value.m_Position == pos)
                {
                    info = kvp.Value;
                }
            }
            return info;
        }

        public static Dictionary<uint, StudioPlayerInfo> GetStudioPlayers()
        {
            // Returns the live dictionary itself, so callers that change it change the studio's
            // state.
            return mStudioPlayerDic;
        }

        /// <summary>
        /// 获取录制单元的单位
        /// </summary>
        /// <returns></returns>
        public static SortedDictionary<byte, StudioPlayerInfo> GetStudioGuestsPos()
        {
            // Every role except the main player, ordered by seat. Seats must be unique among these
            // roles, since SortedDictionary.Add throws on a repeated key. m_Me must be set
            // whenever the studio has entries.
            SortedDictionary<byte, StudioPlayerInfo> guests = new SortedDictionary<byte, StudioPlayerInfo>();
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info.m_nRoleId != m_Me.m_nRoleId)
                {
                    guests.Add(info.m_Position, info);
                }
            }
            return guests;
        }

        static void AddStudioPlayer(StudioPlayerInfo info)
        {
            // A repeated role id replaces the earlier entry instead of throwing.
            if (mStudioPlayerDic.ContainsKey(info.m_nRoleId))
            {
                mStudioPlayerDic.Remove(info.m_nRoleId);
            }
            mStudioPlayerDic.Add(info.m_nRoleId, info);
        }

        static void RemoveStudioPlayer(uint roleId)
        {
            // Removing an id that is not present does nothing.
            mStudioPlayerDic.Remove(roleId);
        }

        public static void UpdatePlayerState(uint roleId, byte state)
        {
            StudioPlayerInfo info = GetStudioPlayer(roleId);
            if (info != null)
            {
                // Only the host sees a chat tip: state 0 announces that the player cancelled being
                // ready, and any other value that they became ready. The state is stored for every
                // known role either way.
                if (m_Me.m_bHost)
                {
                    string tempStr = string.Empty;
                    if (state == 0)
                    {
                        tempStr = "Studio_TipCancelPrepareStudioPlayer";
                    }
                    else
                    {
                        tempStr = "Studio_TipPrepareStudioPlayer";
                    }
                    ChatData.AddChatHint(ChatChannel.Studio, SystemTips.GetTipsContent(tempStr, string.Empty, info.m_strRoleName));
                }
                //缓存玩家的状态
                info.m_State = state;
            }
        }

        /// <summary>
        /// 房主判断当前是否是集体动作，所有人是否都准备好了
        /// </summary>
        /// <returns></returns>
        public static bool AllReady()
        {
            // Every guest must have state 1. With no guests the result stays true, and the main
            // player's own state is not checked.
            bool result = true;
            SortedDictionary<byte,StudioPlayerInfo> dic = GetStudioGuestsPos();
            foreach (KeyValuePair<byte, StudioPlayerInfo> kvp in dic)
            {
                // 1为准备状态
                result = result && (kvp.Value.m_State == 1);
            }
            return result;
        }
        //判断录制单元中是否有房主
        static bool HostInStudio()
        {
            // True when any entry is marked as host; EnterStudioPlayer uses this to decide whether
            // seat 0 is taken.
            foreach (StudioPlayerInfo info in mStudioPlayerDic.Values)
            {
                if (info.m_bHost)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasGroupAction(ushort groupAcitonId)
        {
            return m_OwnedGroupAction.Contains(groupAcitonId);
        }

        public static void AddOwnedGroupAction(ushort groupActionId)
        {
            // Keeps the list free of duplicates.
            if (!HasGroupAction(groupActionId))
            {
                m_OwnedGroupAction.Add(groupActionId);
            }
        }

        public static void ResetMulitCamera()
        {
            // Subscribers are notified first. The scale is then set back to 1 and applied by
            // adding a zero delta.
            if (CallBackEvent != null)
            {
                CallBackEvent();
            }
            m_RoleScale = 1f;
            SetPlayerScale(0f);
        }
        
        /// <summary>
        /// 玩家移动后的位置图层
        /// </summary>
        public static void SetAllGuestLayer()
        {
            // Applies SetGuestLayer to every role except the main player, in seat order.
            foreach (KeyValuePair<byte, StudioPlayerInfo> kvp in GetStudioGuestsPos())
            {
                SetGuestLayer(kvp.Value.m_Player);
            }
        }
        /// <summary>
        /// 设置直播间客人位置的图层
        /// </summary>
        /// <param name="player"></param>
        static void SetGuestLayer(PlayerBase player)
        {
            // Null roles and the main player are skipped. In Ready, the role and its title move
            // from the normal player layers to the studio layers; in any other state they move
            // back. Both branches stop the role pivot's updates and zero the title parent's local
            // rotation.
            if (player == null || player == CommonLogicData.MainPlayer)
            {
                return;
            }
            if (m_StudioState == StudioState.Ready)
            {
                player.ChangeCurrentLayer(GameLayer.Player, GameLayer.StudioPlayer);
                CommonFunc.SetLayer(player.RoleTitle.GameObject, GameLayer.Player_Title, true, GameLayer.StudioPlayer_Title);
                player.RolePivot.SetNeetUpdate(false);
                player.RoleTitle.GameObject.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                player.ChangeCurrentLayer(GameLayer.StudioPlayer, GameLayer.Player);
                CommonFunc.SetLayer(player.RoleTitle.GameObject, GameLayer.StudioPlayer_Title, true, GameLayer.Player_Title);
                player.RolePivot.SetNeetUpdate(false);
                player.RoleTitle.GameObject.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
        /// <summary>
        /// 调整物体大小
        /// </summary>
        /// <param name="scale"></param>
        public static void SetPlayerScale(float scale)
        {
            // Adds scale as a delta and clamps the result to 0.5 to 2.5. From 1, a delta of 0.3
            // gives 1.3; from 2.4, the same delta gives 2.7, which is clamped to 2.5. Outside
            // Ready only the main player is scaled; in Ready every role with a role object is.
            m_RoleScale += scale;
            m_RoleScale = Mathf.Clamp(m_RoleScale, m_MinScale, m_MaxScale);
            if (m_StudioState != StudioState.Ready)
            {
                if (m_Me != null)
                {
                    m_Me.m_Player.SetBodyScale(m_RoleScale);
                    m_Me.m_Player.RoleTitle.ResetTransformTitleScale(m_RoleScale);
                }
            }
            else
            {
                foreach (KeyValuePair<uint, StudioPlayerInfo> kvp in mStudioPlayerDic)
                {
                    if (kvp.Value != null && kvp.Value.m_Player != null)
                    {
                        kvp.Value.m_Player.SetBodyScale(m_RoleScale);
                        kvp.Value.m_Player.RoleTitle.ResetTransformTitleScale(m_RoleScale);
                    }
                }
            }
        }

        static IStudioScene GetStudioScene()
        {
            // Looks for the studio scene component on the current scene's object; null when no
            // scene is set or the object has no such component.
            IStudioScene iScene = null;
            if(CommonLogicData.CurrentSceneBehaviour != null)
            {
                iScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IStudioScene>();
            }
            return iScene;
        }
    }
}
