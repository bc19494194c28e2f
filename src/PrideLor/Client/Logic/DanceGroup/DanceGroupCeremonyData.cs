/*
 * Keeps the client's static state for one ceremony room: the server snapshot, guests split by
 * group title into new and old member lists, rookies tracked by seat in a list plus a seat-to-ID
 * dictionary, and the role models shown outside (m_ListShowPlayers) and inside
 * (m_ListCeremonyInPlayers). SerializeCeremonyRoom rebuilds this state from a snapshot, and
 * EnterCeremonyPlayer, SyncRookie and QuitCeremonyPlayer apply single changes. Leaving runs
 * DestroyRoom to wipe the data, then destroys other roles and resets the main player. The
 * coroutines drive nested enumerators with MoveNext, yielding one frame per step, so they need a
 * Unity coroutine host.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using System;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Every member is static, so the class holds at most one room at a time and all methods read
    /// and write the same lists; the member lists, rookie list and seat dictionary must be changed
    /// together for the lookups below to agree.
    /// </summary>
    public class DanceGroupCeremonyData
    {
        #region 属性
        /// <summary>
        /// 是否拥有礼堂
        /// </summary>
        public static bool m_bHasRoom = false;
        /// <summary>
        /// 是否正在创建礼堂
        /// </summary>
        public static bool m_bIsCreatingRoom = false;

        /// <summary>
        /// 礼堂成员（由服务器下发，里面的PlayerInTrunk可能为NULL）
        /// </summary>
        public static CeremonyRoomInfo m_CeremonyRoomInfo = null;

        /// <summary>
        /// 用于显示成员的PlayerBase列表 （含自己）
        /// </summary>
        public static List<PlayerBase> m_ListShowPlayers = new List<PlayerBase>();

        /// <summary>
        /// 饯行广场中的人物列表（送行中）
        /// </summary>
        public static List<PlayerBase> m_ListCeremonyInPlayers = new List<PlayerBase>();

        /// <summary>
        /// 使用假的房间信息开启礼堂
        /// </summary>
        static bool m_bIsFakeRoom = false;
        /// <summary>
        /// Setting true appends the main player to m_ListShowPlayers without clearing or checking
        /// the list, so each true assignment adds one more entry; setting false only changes the
        /// flag and leaves the list as is. DestroyRoom writes the backing field directly and so
        /// never goes through this setter.
        /// </summary>
        public static bool IsFakeRoom
        {
            get
            {
                return m_bIsFakeRoom;
            }
            set
            {
                m_bIsFakeRoom = value;
                if (m_bIsFakeRoom)
                {
                    PlayerBase tempPlayer = CommonLogicData.MainPlayer;
                    m_ListShowPlayers.Add(tempPlayer);
                }
            }
        }

        /// <summary>
        /// 当前饯行状态
        /// GroupCeremonyState_Summon = 1,			//召唤
        /// GroupCeremonyState_WaitTraining = 2,	//候训
        /// GroupCeremonyState_Judging = 3,			//评委点评
        /// GroupCeremonyState_Result = 4,			//发结果
        /// GroupCeremonyState_WaitPopStar = 5,		//送行
        /// </summary>
        public static byte CurCeremonyState
        {
            get
            {
                // Returns 0 when no room snapshot is held, a value outside the listed states, so
                // state checks such as the one in UpdateCDTime fail while there is no room.
                byte nState = 0;
                if (m_CeremonyRoomInfo != null)
                {
                    nState = m_CeremonyRoomInfo.m_nCeremonyState;
                }
                return nState;
            }
        }

        /// <summary>
        /// 获取在场归来者总数
        /// </summary>
        public static int RookieCount
        {
            get
            {
                // Counts the rookie list, not the seat dictionary; the two can differ, because
                // QuitCeremonyPlayer may free a seat while keeping the list entry.
                int nCount = 0;
                if (m_ListRookieInfos != null)
                {
                    nCount = m_ListRookieInfos.Count;
                }
                return nCount;
            }
        }

        /// <summary>
        /// 检查选定的位置上是否已存在归来者
        /// </summary>
        /// <param name="index">检查的位置</param>
        public static bool CheckRookieIndex(int index)
        {
            bool bIsExist = false;
            // Looks only at m_DicRookieRecord, so a seat counts as taken as soon as its key is
            // added there, whatever m_ListRookieInfos holds.
            if (m_DicRookieRecord.ContainsKey(index))
            {
                bIsExist = true;
            }
            return bIsExist;
        }
        #endregion

        #region 静态方法

        /// <summary>
        /// 获取默认归来者位置 index:1-8
        /// </summary>
        /// <returns></returns>
        public static int GetDefaultRookieIndex()
        {
            // Scans seats from 1 up to RookieNumMax inclusive and returns the first one without a
            // key in m_DicRookieRecord. Example: with seats 1, 2 and 4 taken it breaks at i = 3
            // and returns 3; when every seat is taken the loop ends without a match and 0 comes
            // back, which callers must read as no free seat, since seat 0 is never scanned.
            int nIndex = 0;
            for (int i = 1; i < (int)ECeremonyRoomLimit.RookieNumMax + 1; i++)
            {
                if (!m_DicRookieRecord.ContainsKey(i))
                {
                    nIndex = i;
                    break;
                }
            }
            return nIndex;
        }

        /// <summary>
        /// 服务器数据同步
        /// </summary>
        /// <param name="msg"></param>
        public static void SyncGroupCeremonyState(GameMsg_S2C_SyncCeremonyState msg)
        {
            // Records only the local player's own state and last line; QuitCeremonyPlayer later
            // compares m_nMyGroupCeremonyState with JoinedCeremony to decide whether a leaving
            // rookie stays in m_ListRookieInfos.
            m_nMyGroupCeremonyState = msg.m_nCeremonyState;
            m_nMyGroupCeremonyLineID = msg.m_nLineID;
            m_strMyGroupCeremonyLineName = msg.m_strLineName;
        }

        /// <summary>
        /// Rebuilds the room data from a full server snapshot: clears the derived lists, sorts each
        /// participant into the new or old member list, and creates or reuses a role model for the
        /// main player, the applicant and each rookie. Models are only logic objects at this point;
        /// CreateAllCeremonyPlayer builds their physics afterwards.
        /// </summary>
        public static void SerializeCeremonyRoom(CeremonyRoomInfo roomInfo)
        {
            // Goes through the setter with false, which adds nothing to m_ListShowPlayers; that
            // list is cleared just below.
            IsFakeRoom = false;
            m_CeremonyRoomInfo = roomInfo;

            // m_MeInfo, m_ApplicantInfo and m_ListCeremonyInPlayers are not reset here, so they
            // keep earlier values unless this snapshot contains matching entries.
            m_ListRookieInfos.Clear();
            m_DicRookieRecord.Clear();
            m_ListShowPlayers.Clear();
            m_ListNewMember.Clear();
            m_ListOldMember.Clear();

            // roomInfo must not be null: the loop dereferences it after the room field has been
            // replaced and the lists cleared, so a null argument throws with the state already
            // wiped.
            for (int i = 0; i < roomInfo.m_ListCeremonyPlayers.Count; i++)
            {
                CeremonyPlayerShowInfo tempInfo = roomInfo.m_ListCeremonyPlayers[i];
                if (tempInfo != null)
                {
                    // Each non-null entry lands in exactly one member list: CREW_JOINER goes to
                    // new members, any other title to old members, whatever its player type.
                    if (tempInfo.m_nDanceGroupProperty == (int)EClanTitleType.CREW_JOINER)
                    {
                        m_ListNewMember.Add(tempInfo);
                    }
                    else
                    {
                        m_ListOldMember.Add(tempInfo);
                    }

                    // Only the main player, the applicant and rookies get a model; other guests
                    // stay as data entries in the member lists.
                    bool bCreatePlayer = false;

                    //必须处理自己是归来者的情况
                    //处理自己的数据
                    if (CommonLogicData.IsMainPlayer(tempInfo.m_nPlayerID))
                    {
                        // This test is separate from the type checks below, so a main player who
                        // is also the applicant or a rookie is registered both as m_MeInfo and in
                        // that role, yet still gets one model.
                        bCreatePlayer = true;
                        m_MeInfo = tempInfo;
                    }

                    //处理申请者数据
                    if (tempInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Applicant)
                    {
                        bCreatePlayer = true;
                        m_ApplicantInfo = tempInfo;
                    }
                    //处理归来者数据
                    else if (tempInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Rookie)
                    {
                        bCreatePlayer = true;
                        m_ListRookieInfos.Add(tempInfo);

                        // Dictionary.Add throws on a repeated key, so the snapshot must not give
                        // two rookies the same seat index.
                        m_DicRookieRecord.Add(tempInfo.m_nRookieIndex, tempInfo.m_nPlayerID);
                    }

                    if (bCreatePlayer)
                    {
                        PlayerBase tempPlayer = null;
                        // A reference check that is true only for the entry just stored as
                        // m_MeInfo in this pass, so the main player reuses the existing MainPlayer
                        // object and no second role is created for it.
                        if (tempInfo == m_MeInfo)
                        {
                            tempPlayer = CommonLogicData.MainPlayer;
                        }
                        else
                        {
                            // Without UnityLogic the model stays null, yet the entry is still
                            // appended below.
                            if (CommonLogicData.UnityLogic != null)
                            {
                                tempPlayer = CommonLogicData.UnityLogic
                                    .CreateRoleLogic(tempInfo.GetBriefAttr(), true,
                                                     tempInfo.m_ItemPacket, tempInfo.m_GenePacket);
                            }
                        }

                        if (tempPlayer != null)
                        {
                            tempPlayer.RoleAttr.RolePosition = new Vector3(tempInfo.m_fPosX, tempInfo.m_fPosY, tempInfo.m_fPosZ);
                            tempPlayer.RoleAttr.RoleOrient = tempInfo.m_fOrient;
                            tempPlayer.PlayerMoveType = (PlayerMoveType)tempInfo.m_nMoveType;
                        }

                        // A null model is still appended, so m_ListShowPlayers can hold null
                        // slots; CreateAllCeremonyPlayer logs an error for them and the lookups
                        // skip them.
                        m_ListShowPlayers.Add(tempPlayer);
                        tempInfo.m_Player = tempPlayer;
                    }
                }
            }

            // Only the new member list is ordered here, putting rookies first by seat; the rookie
            // list itself is ordered by SortRookieList.
            m_ListNewMember.Sort(RookieSort);
        }

        /// <summary>
        /// Starts a CreatePhysics enumerator for each non-null model other than the main player and
        /// advances all of them together, one MoveNext each per frame, so the models build side by
        /// side instead of one after another; it finishes when every enumerator reports no more
        /// steps.
        /// </summary>
        public static IEnumerator CreateAllCeremonyPlayer()
        {
            List<IEnumerator> createlist = new List<IEnumerator>();
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                PlayerBase tempPlayer = m_ListShowPlayers[i];
                if (tempPlayer != null)
                {
                    if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                    {
                        IEnumerator itor = tempPlayer.CreatePhysics(true, PhysicsType.HighPhysics);
                        createlist.Add(itor);
                    }
                }
                else
                {
                    Debug.LogError("Create Ceremony Player failed. NewPlayer can not be null.");
                }
            }
            while (createlist.Count != 0)
            {
                // The yield comes before the first MoveNext, so no creation work runs in the frame
                // the coroutine starts.
                yield return null;
                for (int i = 0; i < createlist.Count; ++i)
                {
                    // A finished enumerator is dropped; the outer loop ends only once the list is
                    // empty, so an enumerator that never finishes keeps this coroutine running.
                    if (createlist[i].MoveNext() == false)
                    {
                        createlist.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 归来者的同步 
        /// </summary>
        public static IEnumerator SyncRookie(UInt32 roleId, bool isRookie, 
                                    CeremonyPlayerShowInfo playerInfo)
        {
            // Applies one rookie change. With isRookie true, playerInfo is registered in the seat
            // dictionary and rookie list, any matching guest entry is retagged, and a model is
            // created and placed in the outer scene unless roleId is the main player; with
            // isRookie false the rookie data is removed, the guest entry reverted and the model
            // destroyed. The main player's model is neither created nor destroyed here.
            IEnumerator itor = null;
            if (isRookie)
            {
                if (playerInfo != null)
                {
                    // Dictionary.Add throws if the seat is already recorded, so a repeated message
                    // for the same seat stops this coroutine before anything else changes.
                    m_DicRookieRecord.Add(playerInfo.m_nRookieIndex, playerInfo.m_nPlayerID);
                    m_ListRookieInfos.Add(playerInfo);

                    //如果是宾客，则添加归来者标签
                    CeremonyPlayerShowInfo tempInfo = GetCeremonyGuestById(roleId);
                    // Copying type and seat onto the guest entry lets RookieSort, which reads
                    // m_nRookieIndex, place this guest among the rookies in the member lists.
                    if (tempInfo != null)
                    {
                        tempInfo.m_nPlayerType = playerInfo.m_nPlayerType;
                        tempInfo.m_nRookieIndex = playerInfo.m_nRookieIndex;
                    }

                    //生成角色，场内外都生成，需要创建光球
                    PlayerBase tempPlayer = null;
                    if (!CommonLogicData.IsMainPlayer(roleId))
                    {
                        if (CommonLogicData.UnityLogic != null)
                        {
                            tempPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(playerInfo.GetBriefAttr(),
                                                                                true,
                                                                                playerInfo.m_ItemPacket,
                                                                                playerInfo.m_GenePacket);
                        }
                        if (tempPlayer != null)
                        {
                            tempPlayer.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
                            tempPlayer.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                            tempPlayer.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;

                            m_ListShowPlayers.Add(tempPlayer);
                            playerInfo.m_Player = tempPlayer;

                            //Role Create
                            ICeremonyOutScene tempScene = GetCeremonyOutScene();
                            // Without the outer scene component the model is still registered, but
                            // OldPlayerEnter is not called and its physics are not built here.
                            if (tempScene != null)
                            {
                                tempScene.OldPlayerEnter(tempPlayer, playerInfo);

                                //Create default equipment at the beginning
                                itor = tempPlayer.CreatePhysics(true, PhysicsType.HighPhysics);
                                // Drains the physics enumerator one step per frame; the coroutine
                                // does not end until the model is fully built.
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                        }
                    }
                    else
                    {
                        tempPlayer = CommonLogicData.MainPlayer;
                    }
                    // Runs for every path through this branch; when creation failed it stores null
                    // in m_Player.
                    playerInfo.m_Player = tempPlayer;
                }
            }
            else
            {
                // The rookie list supplies the seat, which is then freed in the dictionary before
                // the list entry is dropped; a role missing from the rookie list skips this part.
                CeremonyPlayerShowInfo tempRookieInfo = GetCeremonyRookieById(roleId);

                if (tempRookieInfo != null)
                {
                    //删除归来者
                    if (m_DicRookieRecord.ContainsKey(tempRookieInfo.m_nRookieIndex))
                    {
                        m_DicRookieRecord.Remove(tempRookieInfo.m_nRookieIndex);
                    }

                    if (m_ListRookieInfos.Contains(tempRookieInfo))
                    {
                        m_ListRookieInfos.Remove(tempRookieInfo);
                    }
                }

                //如果是宾客
                CeremonyPlayerShowInfo tempGuestInfo = GetCeremonyGuestById(roleId);
                if (tempGuestInfo != null)
                {
                    // Seat 0 is what RookieSort treats as not a rookie, so this guest falls behind
                    // the rookies on the next sort.
                    tempGuestInfo.m_nPlayerType = (int)ECeremonyPlayerType.Type_Guest;
                    tempGuestInfo.m_nRookieIndex = 0;
                }

                //清除角色及模型，光球在模型中，会一起卸载
                PlayerBase tempPlayer = GetCeremonyPlayerById(roleId);
                if (tempPlayer != null)
                {
                    // The main player's model is kept; other roles are removed from
                    // m_ListShowPlayers and destroyed, and this coroutine waits for that to
                    // finish.
                    if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                    {
                        m_ListShowPlayers.Remove(tempPlayer);

                        itor = DestroyPlayer(tempPlayer);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            // Re-sorts after either branch because a seat index on a new member entry may have
            // changed.
            m_ListNewMember.Sort(RookieSort);
        }

        /// <summary>
        /// 玩家进入礼堂（仅宾客）
        /// </summary>
        /// <param name="guestInfo"></param>
        public static IEnumerator EnterCeremonyPlayer(CeremonyPlayerShowInfo guestInfo)
        {
            // A null argument does nothing. Every guest is added to a member list, but only an
            // applicant or rookie also gets role data and a model.
            if (guestInfo != null)
            {
                if (guestInfo.m_nDanceGroupProperty == (int)EClanTitleType.CREW_JOINER)
                {
                    m_ListNewMember.Add(guestInfo);
                    // The new member list is kept sorted after each insertion; the old member list
                    // is left unsorted.
                    m_ListNewMember.Sort(RookieSort);
                }
                else
                {
                    m_ListOldMember.Add(guestInfo);
                }

                //宾客转换成归来者and申请者
                if (guestInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Applicant
				    || guestInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Rookie)
                {
                    if (guestInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Applicant)
                    {
                        // A later applicant simply replaces the previous m_ApplicantInfo.
                        m_ApplicantInfo = guestInfo;
                    }
                    else if (guestInfo.m_nPlayerType == (int)ECeremonyPlayerType.Type_Rookie)
                    {
                        m_ListRookieInfos.Add(guestInfo);
                        // Dictionary.Add throws if this seat is already in use.
                        m_DicRookieRecord.Add(guestInfo.m_nRookieIndex, guestInfo.m_nPlayerID);
                    }

                    PlayerBase tempPlayer = null;
                    if (CommonLogicData.UnityLogic != null)
                    {
                        tempPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(guestInfo.GetBriefAttr(),
                                                                            true,
                                                                            guestInfo.m_ItemPacket,
                                                                            guestInfo.m_GenePacket);
                    }

                    if (tempPlayer != null)
                    {
                        tempPlayer.RoleAttr.RolePosition = new Vector3(guestInfo.m_fPosX, guestInfo.m_fPosY, guestInfo.m_fPosZ);
                        tempPlayer.RoleAttr.RoleOrient = guestInfo.m_fOrient;
                        tempPlayer.PlayerMoveType = (PlayerMoveType)guestInfo.m_nMoveType;

                        m_ListShowPlayers.Add(tempPlayer);
                        guestInfo.m_Player = tempPlayer;

                        //Create Role & NameBoard & Halo & Block
                        ICeremonyOutScene tempScene = GetCeremonyOutScene();
                        // Without the outer scene component the model is registered but
                        // NewPlayerEnter is not called and physics are not created.
                        if (tempScene != null)
                        {
                            tempScene.NewPlayerEnter(tempPlayer);

                            //Create default equipment at the beginning
                            IEnumerator itor = tempPlayer.CreatePhysics(true, PhysicsType.HighPhysics);
                            // Physics are built to completion, one step per frame, before the
                            // coroutine ends.
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 玩家退出礼堂 （仅宾客）
        /// </summary>
        /// <param name="roleId"></param>
        public static void QuitCeremonyPlayer(UInt32 roleId)
        {
            // Guest data is found through the member lists only, then removed from the seat
            // dictionary, both member lists and the applicant slot.
            CeremonyPlayerShowInfo tempInfo = GetCeremonyGuestById(roleId);
            if (tempInfo != null)
            {
                // Keyed by the guest's stored seat; for a plain guest that seat is 0, so something
                // is removed only if key 0 was ever added.
                if (m_DicRookieRecord.ContainsKey(tempInfo.m_nRookieIndex))
                {
                    m_DicRookieRecord.Remove(tempInfo.m_nRookieIndex);
                }

                if (m_ListNewMember.Contains(tempInfo))
                {
                    m_ListNewMember.Remove(tempInfo);
                    // Re-sorted after removal to keep rookies first by seat.
                    m_ListNewMember.Sort(RookieSort);
                }

                if (m_ListOldMember.Contains(tempInfo))
                {
                    m_ListOldMember.Remove(tempInfo);
                }

                if (m_ApplicantInfo != null
                    && tempInfo.m_nPlayerID == m_ApplicantInfo.m_nPlayerID)
                {
                    m_ApplicantInfo = null;
                }
            }

            //如果在过场允许退出，会有BUG
            if (m_nMyGroupCeremonyState != (byte)EPlayerGroupCeremonyState.JoinedCeremony)
            {
                CeremonyPlayerShowInfo rookieInfo = GetCeremonyRookieById(roleId);
                if (rookieInfo != null)
                {
                    if (m_ListRookieInfos.Contains(rookieInfo))
                    {
                        m_ListRookieInfos.Remove(rookieInfo);
                    }
                }
            }

            PlayerBase tempPlayer = GetCeremonyPlayerById(roleId);
            if (tempPlayer != null)
            {
                if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                {
                    // Removed from m_ListShowPlayers at once so lookups stop finding it; the model
                    // is destroyed by a separate coroutine on MainCoroutine, so this method
                    // returns before destruction completes.
                    m_ListShowPlayers.Remove(tempPlayer);
                    MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayer(tempPlayer));
                }
            }
        }

        /// <summary>
        /// 通过ID查找Guest
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static CeremonyPlayerShowInfo GetCeremonyGuestById(UInt32 roleId)
        {
            // New members are searched before old members and the first match wins; null means the
            // role is in neither list.
            CeremonyPlayerShowInfo tempInfo = null;
            //加入新人内查找
            #region 加入新人内查找
            if (tempInfo == null)
            {
                for (int i = 0; i < m_ListNewMember.Count; i++)
                {
                    CeremonyPlayerShowInfo GuestInfo = m_ListNewMember[i];
                    if (GuestInfo != null
                        && GuestInfo.m_nPlayerID == roleId)
                    {
                        tempInfo = GuestInfo;
                        break;
                    }
                }
            }
            #endregion

            //加入归队内查找
            #region 加入归队内查找
            if (tempInfo == null)
            {
                for (int i = 0; i < m_ListOldMember.Count; i++)
                {
                    CeremonyPlayerShowInfo GuestInfo = m_ListOldMember[i];
                    if (GuestInfo != null
                        && GuestInfo.m_nPlayerID == roleId)
                    {
                        tempInfo = GuestInfo;
                        break;
                    }
                }
            }
            #endregion
            return tempInfo;
        }

        /// <summary>
        /// 通过ID查找归来者
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static CeremonyPlayerShowInfo GetCeremonyRookieById(UInt32 roleId)
        {
            CeremonyPlayerShowInfo tempInfo = null;

            // A linear scan of the rookie list; the seat dictionary is not consulted.
            for (int i = 0; i < m_ListRookieInfos.Count; i++)
            {
                CeremonyPlayerShowInfo GuestInfo = m_ListRookieInfos[i];
                if (GuestInfo != null
                    && GuestInfo.m_nPlayerID == roleId)
                {
                    tempInfo = GuestInfo;
                    break;
                }
            }
            return tempInfo;
        }

        /// <summary>
        /// 通过位置（index）查找归来者
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static CeremonyPlayerShowInfo GetCeremonyGuestByIndex(int index)
        {
            CeremonyPlayerShowInfo tempInfo = null;

            // Searches the rookie list, not the member lists, matching on m_nRookieIndex; the
            // first match wins and null means no rookie entry holds that seat.
            for (int i = 0; i < m_ListRookieInfos.Count; i++)
            {
                CeremonyPlayerShowInfo GuestInfo = m_ListRookieInfos[i];
                if (GuestInfo != null
                    && GuestInfo.m_nRookieIndex == index)
                {
                    tempInfo = GuestInfo;
                    break;
                }
            }
            return tempInfo;
        }

        /// <summary>
        /// 通过ID查找玩家
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static PlayerBase GetCeremonyPlayerById(UInt32 roleId)
        {
            PlayerBase tempBase = null;

            // Only the outer model list is searched; copies made by ReplacePlayer live in
            // m_ListCeremonyInPlayers and are found with GetRookiePlayerById.
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                PlayerBase RoleBase = m_ListShowPlayers[i];
                if (RoleBase != null
                    && RoleBase.RoleAttr != null
                    && RoleBase.RoleAttr.RoleID == roleId)
                {
                    tempBase = RoleBase;
                    break;
                }
            }
            return tempBase;
        }

        /// <summary>
        /// 通过ID查找归来者
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static PlayerBase GetRookiePlayerById(UInt32 roleId)
        {
            PlayerBase tempBase = null;

            // Searches the inner list filled by ReplacePlayer, matching on RoleAttr.RoleID.
            for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
            {
                PlayerBase RoleBase = m_ListCeremonyInPlayers[i];
                if (RoleBase != null
                    && RoleBase.RoleAttr != null
                    && RoleBase.RoleAttr.RoleID == roleId)
                {
                    tempBase = RoleBase;
                    break;
                }
            }
            return tempBase;
        }

        /// <summary>
        /// 通过位置号 (index) 查找玩家
        /// 仅在归来饯行广场内查找
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static PlayerBase GetCeremonyPlayerByIndex(int index)
        {
            PlayerBase tempBase = null;

            //过场外会使用PlayerId查找
            uint nRoldId = 0;
            // Seat to role ID through the dictionary, then role ID to model through the inner
            // list. An unknown seat leaves the ID at 0, so a model is found only if one has role
            // ID 0.
            if (m_DicRookieRecord.ContainsKey(index))
            {
                nRoldId = m_DicRookieRecord[index];
            }
            tempBase = GetRookiePlayerById(nRoldId);

            return tempBase;
        }

        public static CeremonyRookieInfo GetRookieInfoByIndex(int index)
        {
            CeremonyRookieInfo roomInfo = null;
            // There is no break, so when several entries share the seat the last one is returned;
            // a null entry in the list would throw here.
            for (int i = 0; i < m_ListRookiePraiseInfos.Count; i++)
            {
                if (m_ListRookiePraiseInfos[i].m_nRookieIndex == index)
                {
                    roomInfo = m_ListRookiePraiseInfos[i];
                }
            }

            return roomInfo;
        }

        /// <summary>
        /// Replace player process
        /// </summary>
        /// <param name="guest"></param>
        /// <param name="targetGO"></param>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static IEnumerator ReplacePlayer(PlayerBase guest, GameObject targetGO, PhysicsType pType)
        {
            // Makes a copy of guest on targetGO, builds its physics with pType, then strips the
            // hand, shoulder, wing and hip parts, each gene effect and the vehicle, and resets
            // scale, before tagging it CeremonyIn and adding it to the inner list. Each step is
            // driven to completion, one MoveNext per frame, before the next starts, so the unloads
            // run in this order and only after physics exist.
            PlayerBase newPlayer = null;
            if (CommonLogicData.UnityLogic != null)
            {
                newPlayer = CommonLogicData.UnityLogic.CopyLogic(guest, targetGO);
            }
            // If UnityLogic is missing or the copy returns null, nothing is added and the
            // coroutine ends at once.
            if (newPlayer != null)
            {
                IEnumerator tempCreate = newPlayer.CreatePhysics(true, pType);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }

                #region 卸载部件
                //要卸载的部件
                tempCreate = newPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }
                tempCreate = newPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }
                tempCreate = newPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }

                tempCreate = newPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }
                tempCreate = newPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }

                if (newPlayer.RoleGene != null)
                {
                    Dictionary<ushort, GeneData> allGene = newPlayer.RoleGene.AllGene;
                    // Enumerating AllGene across yields requires the dictionary to stay unchanged
                    // until the loop ends, since a modified Dictionary makes its enumerator throw
                    // on the next step.
                    foreach (var kvp in allGene)
                    {
                        tempCreate = newPlayer.UnloadEffectPartAsync(kvp.Key, false);
                        while (tempCreate.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                tempCreate = newPlayer.UnloadVehicleAsync(false);
                while (tempCreate.MoveNext())
                {
                    yield return null;
                }
                // Both the body size scale and the transform scale go back to 1, so a scaled copy
                // appears at default size inside the ceremony.
                newPlayer.ChangeBodySizeScale(1f);
                newPlayer.transform.localScale = Vector3.one;
                #endregion

                newPlayer.CurrentStyle = PlayerStyleType.CeremonyIn;
                // Added only after every step above has finished, so GetRookiePlayerById and
                // GetCeremonyPlayerByIndex never return a half-prepared copy.
                m_ListCeremonyInPlayers.Add(newPlayer);
            }
        }
  
        /// <summary>
        /// Destroy guest process
        /// </summary>
        /// <param name="guest"></param>
        /// <returns></returns>
        public static IEnumerator DestroyGuest(CeremonyPlayerShowInfo guest)
        {
            //Remove the guest
            if (guest != null)
            {
                // The cast throws if m_Player holds something other than a PlayerBase. The main
                // player's model is left alone; for other roles the info's reference is cleared
                // before destruction, so the dying model is no longer reachable through it.
                PlayerBase tempPlayer = (PlayerBase)guest.m_Player;
                if (tempPlayer != null)
                {
                    if (!CommonLogicData.IsMainPlayer(tempPlayer.RoleAttr.RoleID))
                    {
                        m_ListShowPlayers.Remove(tempPlayer);
                        guest.m_Player = null;
                        IEnumerator destroy = DestroyPlayer(tempPlayer);
                        while (destroy.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destroy player process
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static IEnumerator DestroyPlayer(PlayerBase player)
        {
            // A null player is ignored; otherwise the player's own DestroyPlayer enumerator is run
            // to the end, one step per frame.
            if (player != null)
            {
                //角色销毁，会带动 光球和模型的销毁
                IEnumerator itor = player.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 销毁饯行广场以外的角色资料
        /// </summary>
        public static IEnumerator DestroyCeremonyOutPlayer()
        {
            // Clears the member lists and m_MeInfo but keeps the room snapshot, rookie data and
            // inner model list, then destroys each other role in m_ListShowPlayers and resets the
            // main player.
            m_MeInfo = null;
            m_ListNewMember.Clear();
            m_ListOldMember.Clear();
			
            IEnumerator itor = null;
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                if (m_ListShowPlayers[i] != null)
                {
                    if (!CommonLogicData.IsMainPlayer(m_ListShowPlayers[i].RoleAttr.RoleID))
                    {
                        PlayerBase tempPlayer = m_ListShowPlayers[i];
                        // The slot is set to null instead of removed, so indexes and Count stay
                        // stable while the loop yields; the list is emptied only at the end.
                        m_ListShowPlayers[i] = null;

                        itor = DestroyPlayer(tempPlayer);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        //角色为自己
                        m_ListShowPlayers[i].cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        // Along with the rotation reset just above, the main player goes back to
                        // the origin, then gets the default move type from SystemManager,
                        // VehicleData.QuitRoom(3) and an unloaded vehicle, and stays in the list
                        // until the final Clear.
                        m_ListShowPlayers[i].cachedTransform.position = Vector3.zero;
                        //重置移动方式
						m_ListShowPlayers[i].PlayerMoveType =
							SystemManager.SysMgr.m_DefPlayerMoveType;

                        // 离开饯行广场回到初始房间时，状态清为空
                        VehicleData.QuitRoom(3);

                        //卸载交通工具，只有自己有，因为只有自己在礼堂外
                        itor = m_ListShowPlayers[i].UnloadVehicleAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            // Clear runs only after each destruction has finished, removing the nulled slots and
            // the main player entry.
            m_ListShowPlayers.Clear();
        }

        /// <summary>
        /// 退出饯行礼堂
        /// </summary>
        public static IEnumerator QuitCeremonyRoom(object obj)
        {
            // Takes a single object argument; anything that is not a RoomQuitInfo makes the
            // coroutine finish without doing anything.
            RoomQuitInfo quitInfo = obj as RoomQuitInfo;
            if (quitInfo != null)
            {
                IEnumerator itor = QuitCeremonyRoom(quitInfo.m_nQuitType, quitInfo.m_nRoleIDKicked, (ECeremonyRoomQuitTo)quitInfo.m_nQuitTo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }	

        /// <summary>
        /// 退出饯行礼堂
        /// </summary>
        public static IEnumerator QuitCeremonyRoom(byte quitType, uint kickerId, ECeremonyRoomQuitTo quitTo)
        {
            // Waits frame by frame while a room is still being created; the loop ends only once
            // m_bIsCreatingRoom is cleared, for example by DestroyRoom.
            while (m_bIsCreatingRoom)
            {
                yield return null;
            }
            BackToWorldData tempData = new BackToWorldData();
            tempData.m_strTips = GetQuitTips(quitType);
            if (quitType == (byte)ECeremonyRoomQuitType.KickedOutRoom)
            {
                // The kicker's name and VIP data are read from the member lists before DestroyRoom
                // clears them; after that call this lookup would always return null.
                CeremonyPlayerShowInfo tempInfo = GetCeremonyGuestById(kickerId);
                if (tempInfo != null)
                {
                    tempData.m_nRoleID = tempInfo.m_nPlayerID;
                    tempData.m_strRoleName = tempInfo.m_strPlayerName;
                    tempData.m_bIsVIP = tempInfo.m_bIsVIP;
                    tempData.m_nVIPLevel = tempInfo.m_nVIPLevel;
                }
            }

            // Room data is wiped synchronously, then each model is destroyed; the UI switch below
            // waits for that teardown.
            DestroyRoom();
            IEnumerator tempDestroy = DestroyCeremonyAllPlayer();
            while (tempDestroy.MoveNext())
            {
                yield return null;
            }

            UIFlag backToFlag = UIFlag.none;
            // Only QuitTo_LanternWorld leads to the lantern world UI; any other destination value
            // goes to the normal world UI.
            if (quitTo == ECeremonyRoomQuitTo.QuitTo_LanternWorld)
            {
                backToFlag = UIFlag.ui_lanternworld;
            }
            else
            {
                backToFlag = UIFlag.ui_world;
            }

            //被开除饯行广场
            if (quitType == (byte)ECeremonyRoomQuitType.ExpelledCeremony)
            {
                PlayerBase gtPlayer = CommonLogicData.MainPlayer;
                if (gtPlayer != null)
                {
                    gtPlayer.CurrentStyle = PlayerStyleType.World;
                }
            }
            else
            {
                if (CommonLogicData.UnityLogic != null)
                {
                    tempDestroy = CommonLogicData.UnityLogic.BackToWorld(backToFlag, tempData);
                    while (tempDestroy.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// 销毁礼堂数据
        /// </summary>
        public static void DestroyRoom()
        {
            // Resets the data fields to an empty room; clearing m_bIsCreatingRoom also releases a
            // QuitCeremonyRoom waiting on it. m_ListShowPlayers, m_ListCeremonyInPlayers,
            // m_bIsStartCeremony, the local state and the cost and count fields are left as they
            // are; models are handled by DestroyCeremonyAllPlayer.
            m_bHasRoom = false;
            // Writes the backing field directly, bypassing the IsFakeRoom setter.
            m_bIsFakeRoom = false;
            m_CeremonyRoomInfo = null;
            m_MeInfo = null;
            m_ApplicantInfo = null;
            m_DicRookieRecord.Clear();
            m_ListRookieInfos.Clear();
            m_ListNewMember.Clear();
            m_ListOldMember.Clear();
            m_strMyIntruduction = string.Empty;
            m_ListRookiePraiseInfos.Clear();

            m_bIsCreatingRoom = false;
        }

        /// <summary>
        /// Hides the inner scene UI if that component exists, wipes the data, and starts the model
        /// teardown on MainCoroutine; it returns before the models are gone and does not switch the
        /// UI to the world.
        /// </summary>
        public static void DestroyWholeRoom()
        {
            ICeremonyInScene tempScene = GetCeremonyInScene();
            if (tempScene != null)
            {
                tempScene.HideCeremonyUI();
            }
            DestroyRoom();
            MainCoroutine.mainCoroutine.StartCoroutine(DestroyCeremonyAllPlayer());
        }

        /// <summary>
        /// 销毁饯行礼堂全部玩家
        /// </summary>
        static IEnumerator DestroyCeremonyAllPlayer()
        {
            // Same pattern as DestroyCeremonyOutPlayer but over both the outer and inner model
            // lists, with the main player also detached from its parent, moved back to the Player
            // layer and its chat bubble hidden. If the main player appears in both lists, its
            // reset, VehicleData.QuitRoom(3) and vehicle unload run once for each list.
            IEnumerator itor = null;
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                if (m_ListShowPlayers[i] != null)
                {
                    if (!CommonLogicData.IsMainPlayer(m_ListShowPlayers[i].RoleAttr.RoleID))
                    {
                        PlayerBase tempPlayer = m_ListShowPlayers[i];
                        // Nulling the slot instead of removing it keeps indexes stable while the
                        // loop yields.
                        m_ListShowPlayers[i] = null;

                        itor = DestroyPlayer(tempPlayer);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        //角色为自己
                        m_ListShowPlayers[i].cachedTransform.parent = null;
                        m_ListShowPlayers[i].cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        m_ListShowPlayers[i].cachedTransform.position = Vector3.zero;

                        m_ListShowPlayers[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

                        //重置Layer
                        m_ListShowPlayers[i].ChangeCurrentLayer(GameLayer.Player, GameLayer.Player_UI);
                        //隐藏聊天气泡
                        m_ListShowPlayers[i].HideChatBubble();

                        // 离开饯行广场回到初始房间时，状态清为空
                        VehicleData.QuitRoom(3);

                        //卸载交通工具，只有自己有，因为只有自己在礼堂外
                        itor = m_ListShowPlayers[i].UnloadVehicleAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            // The outer list is emptied before the inner list is processed, so outer lookups
            // return null from here on.
            m_ListShowPlayers.Clear();

            for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
            {
                if (m_ListCeremonyInPlayers[i] != null)
                {
                    if (!CommonLogicData.IsMainPlayer(m_ListCeremonyInPlayers[i].RoleAttr.RoleID))
                    {
                        PlayerBase tempPlayer = m_ListCeremonyInPlayers[i];
                        m_ListCeremonyInPlayers[i] = null;

                        itor = DestroyPlayer(tempPlayer);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        //角色为自己
                        m_ListCeremonyInPlayers[i].cachedTransform.parent = null;
                        m_ListCeremonyInPlayers[i].cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        m_ListCeremonyInPlayers[i].cachedTransform.position = Vector3.zero;

                        m_ListCeremonyInPlayers[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

                        //重置Layer
                        m_ListCeremonyInPlayers[i].ChangeCurrentLayer(GameLayer.Player, GameLayer.Player_UI);
                        //隐藏聊天气泡
                        m_ListCeremonyInPlayers[i].HideChatBubble();

                        // 离开饯行广场回到初始房间时，状态清为空
                        VehicleData.QuitRoom(3);

                        //卸载交通工具，只有自己有，因为只有自己在礼堂外
                        itor = m_ListCeremonyInPlayers[i].UnloadVehicleAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            m_ListCeremonyInPlayers.Clear();
        }

        /// <summary>
        /// 获取退出饯行礼堂的提示
        /// </summary>
        /// <param name="quitType"></param>
        /// <returns></returns>
        static string GetQuitTips(byte quitType)
        {
            // Maps a quit type to a fixed tip key; any type not listed, such as ExpelledCeremony,
            // yields string.Empty.
            string tips = string.Empty;
            if (quitType == (byte)ECeremonyRoomQuitType.DestroyRom)
            {
                tips = "Ceremony_QuitType_DestroyRoom";
            }
            else if (quitType == (byte)ECeremonyRoomQuitType.KickedOutRoom)
            {
                tips = "Ceremony_QuitType_KickOutRoom";
            }

            else if (quitType == (byte)ECeremonyRoomQuitType.SlfeQuitDanceGroup)
            {
                tips = "Ceremony_QuitType_QuitDanceGroup";
            }
            else if (quitType == (byte)ECeremonyRoomQuitType.KickedOutDanceGroup)
            {
                tips = "Ceremony_QuitType_KickOutDanceGroup";
            }
            return tips;
        }

        /// <summary>
        /// Hide player title if selected popup
        /// </summary>
        public static void ShowPlayerTitle(bool isShow)
        {
            // Touches only the inner ceremony models; models in m_ListShowPlayers keep their title
            // state.
            for (int i = 0; i < m_ListCeremonyInPlayers.Count; i++)
            {
                PlayerBase tempPlayer = m_ListCeremonyInPlayers[i];
                if (tempPlayer != null && tempPlayer.RoleTitle != null)
                {
                    tempPlayer.RoleTitle.EnableTitle(isShow);
                }
            }
        }

        /// <summary>
        /// Renames the first matching entry in the new member list, or else in the old list, then
        /// also the applicant and the first matching rookie. Entries stored by
        /// SerializeCeremonyRoom are shared objects across these collections, so several writes may
        /// hit one object; role models are not renamed here.
        /// </summary>
        public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
        {
            bool bIsExit = false;
            if (!bIsExit)
            {
                for (int i = 0; i < m_ListNewMember.Count; i++)
                {
                    if (m_ListNewMember[i] != null
                        && m_ListNewMember[i].m_nPlayerID == msg.m_nRoleId)
                    {
                        m_ListNewMember[i].m_strPlayerName = msg.m_str;
                        bIsExit = true;
                        break;
                    }
                }
            }

            if (!bIsExit)
            {
                for (int i = 0; i < m_ListOldMember.Count; i++)
                {
                    if (m_ListOldMember[i] != null
                        && m_ListOldMember[i].m_nPlayerID == msg.m_nRoleId)
                    {
                        m_ListOldMember[i].m_strPlayerName = msg.m_str;
                        bIsExit = true;
                        break;
                    }
                }

            }

            if (m_ApplicantInfo != null
                && m_ApplicantInfo.m_nPlayerID == msg.m_nRoleId)
            {
                m_ApplicantInfo.m_strPlayerName = msg.m_str;
            }

            for (int i = 0; i < m_ListRookieInfos.Count; i++)
            {
                if (m_ListRookieInfos[i] != null
                    && m_ListRookieInfos[i].m_nPlayerID == msg.m_nRoleId)
                {
                    m_ListRookieInfos[i].m_strPlayerName = msg.m_str;
                    break;
                }
            }
        }

        /// <summary>
        /// 更新发言CD
        /// </summary>
        /// <param name="elapsedTime"></param>
        public static void UpdateCDTime(float elapsedTime)
        {
            // Counts the CD down only in the Summon state and never below zero. Example: a CD of
            // 0.5 with elapsedTime 0.8 gives -0.3, which is clamped to 0; a CD already at 0 is
            // left alone.
            if (CurCeremonyState == (byte)EDanceGroupCeremonyState.Summon)
            {
                if (m_CeremonyRoomInfo != null
                    && m_CeremonyRoomInfo.m_nCeremontyCD > 0f)
                {
                    m_CeremonyRoomInfo.m_nCeremontyCD -= elapsedTime;
                    if (m_CeremonyRoomInfo.m_nCeremontyCD < 0f)
                    {
                        m_CeremonyRoomInfo.m_nCeremontyCD = 0f;
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏所有气泡
        /// </summary>
        public static void HidePlayerChatBubble()
        {
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                // m_ListShowPlayers can hold nulls (see SerializeCeremonyRoom), so those slots are
                // skipped.
                if (m_ListShowPlayers[i] != null)
                {
                    m_ListShowPlayers[i].HideChatBubble();
                }
            }
        }

        /// <summary>
        /// 开始饯行
        /// </summary>
        public static void StartCeremony()
        {
            m_bIsStartCeremony = true;
        }

        /// <summary>
        /// 结束饯行
        /// </summary>
        public static void FinishCeremony()
        {
            // DestroyRoom does not touch this flag, so only this method clears it.
            m_bIsStartCeremony = false;
        }

        /// <summary>
        /// 归来者排序
        /// </summary>
        public static void SortRookieList()
        {
            if (m_ListRookieInfos.Count > 0)
            {
                // Entries here normally carry a non-zero seat, so RookieSort orders them by
                // ascending seat.
                m_ListRookieInfos.Sort(RookieSort);
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="aInfo"></param>
        /// <param name="bInfo"></param>
        /// <returns></returns>
        private static int RookieSort(CeremonyPlayerShowInfo aInfo, CeremonyPlayerShowInfo bInfo)
        {
            // Comparator for List.Sort: entries with a non-zero seat come before those with seat
            // 0, non-zero seats ascend, and the rest compare equal. Example: seats [0, 3, 1] sort
            // to [1, 3, 0]. List.Sort is not stable, so plain guests may change relative order on
            // each sort.
            if (aInfo == null || bInfo == null)
            {
                // A null on either side compares as equal, so null entries end up wherever the
                // sort leaves them.
                return 0;
            }
            //如果A归来者，B不是归来者，A在B的前面
            if (aInfo.m_nRookieIndex != 0)
            {
                //如果A和B都是归来者，A在B的前面
                if (bInfo.m_nRookieIndex != 0)
                {
                    if (aInfo.m_nRookieIndex < bInfo.m_nRookieIndex)
                    {
                        return -1;
                    }
                    else if (aInfo.m_nRookieIndex > bInfo.m_nRookieIndex)
                    {
                        return 1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            //如果A不是归来者，B是归来者，则B在A的前面
            else if (bInfo.m_nRookieIndex != 0)
            {
                return 1;
            }
            return 0;
        }

        //获取饯行礼堂外场景
        static ICeremonyOutScene GetCeremonyOutScene()
        {
            // Null when there is no current scene behaviour or its object has no ICeremonyOutScene
            // component; callers then skip the scene calls.
            ICeremonyOutScene tempScene = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                tempScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<ICeremonyOutScene>();
            }
            return tempScene;
        }

        /// <summary>
        /// Same lookup for the inner scene interface; null when the current scene lacks it, and
        /// DestroyWholeRoom then skips hiding the UI.
        /// </summary>
        static ICeremonyInScene GetCeremonyInScene()
        {
            ICeremonyInScene tempScene = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                tempScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<ICeremonyInScene>();
            }
            return tempScene;
        }

        #endregion

        #region 自用属性
        /// <summary>
        /// 是否开始饯行
        /// </summary>
        public static bool m_bIsStartCeremony = false;

        /// <summary>
        /// 记录自己的饯行状态
        /// </summary>
        public static byte m_nMyGroupCeremonyState = 0;

        /// <summary>
        /// 记录我上次发言的线路ID
        /// </summary>
        public static int m_nMyGroupCeremonyLineID = 0;

        /// <summary>
        /// 记录我上次发言的内容
        /// </summary>
        public static string m_strMyGroupCeremonyLineName = string.Empty;

        /// <summary>
        /// 免费点评的次数
        /// </summary>
        public static byte m_nFreeCeremonyCount = 0;

        /// <summary>
        /// 点评货币类型
        /// </summary>
        public static byte m_nCeremonyMoneyType = 0;

        /// <summary>
        /// 点评货币数量
        /// </summary>
        public static uint m_nCeremonyMoneyCount = 0;

        /// <summary>
        /// 免费祝福的次数
        /// </summary>
        public static byte m_nFreePraiseCount = 0;

        /// <summary>
        /// 祝福货币类型
        /// </summary>
        public static byte m_nPraiseMoneyType = 0;

        /// <summary>
        /// 祝福货币数量
        /// </summary>
        public static uint m_nPraiseMoneyCount = 0;

        /// <summary>
        /// 祝福CD时间
        /// </summary>
        public static float m_nPraiseCDTime = 0f;

        /// <summary>
        /// 自己的自我介绍
        /// </summary>
        public static string m_strMyIntruduction = string.Empty;

        /// <summary>
        /// 自己点评的Rookie信息
        /// </summary>
        public static List<CeremonyRookieInfo> m_ListRookiePraiseInfos = new List<CeremonyRookieInfo>();

        // Tip：Role为送行房内角色信息
        #region Role
        /// <summary>
        /// 自己的饯行信息
        /// </summary>
        public static CeremonyPlayerShowInfo m_MeInfo = null;

        /// <summary>
        /// 申请者的饯行信息
        /// </summary>
        public static CeremonyPlayerShowInfo m_ApplicantInfo = null;

        /// <summary>
        /// 记录归来位置是否被用过，用于快速查找
        /// </summary>
        public static Dictionary<int, uint> m_DicRookieRecord = new Dictionary<int, uint>();

        /// <summary>
        /// 归来者的储存列表
        /// </summary>
        public static List<CeremonyPlayerShowInfo> m_ListRookieInfos = new List<CeremonyPlayerShowInfo>();

        /// <summary>
        /// 新人(Stepper / Flasher / Poper)
        /// </summary>
        public static List<CeremonyPlayerShowInfo> m_ListNewMember = new List<CeremonyPlayerShowInfo>();

        /// <summary>
        /// 归队(Crew / Sergeant / Captain / Protector / Commander)
        /// </summary>
        public static List<CeremonyPlayerShowInfo> m_ListOldMember = new List<CeremonyPlayerShowInfo>();
        #endregion

        #endregion
    }
}
