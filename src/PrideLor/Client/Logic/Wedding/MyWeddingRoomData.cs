/*
 * Keeps the client-side state of the wedding room the player is currently in, all in static fields
 * that every caller shares. SerializeWeddingRoom loads it from a room snapshot, and EnterPlayer
 * and QuitPlayer apply later arrivals and departures. CreateAllWeddingPlayer then builds physics
 * for the collected players and sets their wedding titles. Each guest record in m_GuestList is
 * linked to a PlayerBase in m_WeddingPlayer through guest.m_Player, and lookups match on role ID.
 * ReplacePlayer copies players into another scene and tracks the copies in m_WeddingInPlayer.
 * QuitRoom waits while m_IsCreatingRoom is set, then DestroyRoom resets the room fields and tears
 * down both player lists and the bless effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.Wedding;

namespace PrideLor.Client.Logic.Wedding
{
    /// <summary>
    /// Holds only static members, so the client has a single wedding room state at a time.
    /// </summary>
    public class MyWeddingRoomData
    {
        #region Property
        /// <summary>
        /// DestroyRoom resets this to 0.
        /// </summary>
        public static UInt32 m_WeddingRoomId = 0;
		public static string m_WeddingRoomName = string.Empty;
        public static UInt32 m_GroomId = 0;                      // 新郎ID
        public static UInt32 m_BrideId = 0;                      // 新娘ID
        public static bool m_HasPwd = false;                    // 是否有密码
        public static string m_WeddingRoomPwd = string.Empty;   // 结婚房间密码
        public static bool m_IsHost = false;                    // 是否是房主
        public static byte m_WeddingType = 0;                   // 婚礼类型：大众婚礼或豪华婚礼
        /// <summary>
        /// Copied from the snapshot's m_nWeddingTimeRemain. WeddingRoomNotValid and DestroyRoom
        /// both set it back to 0.
        /// </summary>
        public static float m_WeddingTimeRemain = 0f;           // 婚礼时间
		public static UInt32 m_PairID = 0;						// 情侣ID
        /// <summary>
        /// ReleaseEffect uses this value to find which scene effect asset to release, so it must
        /// not change while m_WeddingEffect is alive.
        /// </summary>
        public static UInt32 m_nBlessValue = 0;					// 祝福值,是祝福值不是数量
        /// <summary>
        /// While this is null, ReleaseEffect does nothing and leaves m_nBlessValue as it is.
        /// </summary>
        public static GameObject m_WeddingEffect = null;

        /// <summary>
        /// Set during SerializeWeddingRoom to the guest whose role ID belongs to the main player.
        /// DestroyWeddingOutPlayer clears it.
        /// </summary>
        public static WeddingRoomPlayer m_MeInfo = null;
        

        /// <summary>
        /// 这个List 里的PlayerBase是关联WeddingRoomPlayer。同时WeddingRoomPlayer持有PlayerBase
        /// 方便操作。直接移除，不要两份分别移除
        /// </summary>
        public static List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();

        /// <summary>
        /// 这个List 里的PlayerBase是关联WeddingRoomPlayer。同时WeddingRoomPlayer持有PlayerBase
        /// 方便操作。直接移除，不要两份分别移除
        /// </summary>
        public static List<PlayerBase> m_WeddingPlayer = new List<PlayerBase>();
        /// <summary>
        /// Player copies made by ReplacePlayer. The list can hold null entries, because
        /// ReplacePlayer appends its result even when copying failed.
        /// </summary>
        public static List<PlayerBase> m_WeddingInPlayer = new List<PlayerBase>();
        /// <summary>
        /// QuitRoom waits one frame at a time while this is true. DestroyRoom clears it. Nothing in
        /// this class sets it to true.
        /// </summary>
        public static bool m_IsCreatingRoom = false;

        /// <summary>
        /// Set by WeddingStart, cleared by WeddingEnd and DestroyRoom.
        /// </summary>
        public static bool m_StartWedding = false;
        #endregion

        #region Function
        /// <summary>
        /// Copies the room header fields, then appends each non-null guest and its player to the
        /// lists without clearing them first. Loading a second snapshot without a DestroyRoom in
        /// between therefore accumulates entries. A null roomInfo only logs and leaves the state
        /// unchanged.
        /// </summary>
        public static void SerializeWeddingRoom(WeddingRoomWholeInfo roomInfo)
        {
            if (roomInfo != null)
            {
                m_WeddingRoomId = roomInfo.m_nRoomID;
                m_WeddingRoomName = roomInfo.m_strRoomName;
                m_GroomId = roomInfo.m_nGroomID;
                m_BrideId = roomInfo.m_nBrideID;
                m_HasPwd = roomInfo.m_bHasPwd;
                m_WeddingRoomPwd = roomInfo.m_strRoomPwd;
                m_IsHost = roomInfo.m_bIsHost;
                m_WeddingType = roomInfo.m_nWeddingType;
                m_WeddingTimeRemain = roomInfo.m_nWeddingTimeRemain;
                m_PairID = roomInfo.m_nPairID;

                for (int i = 0; i < roomInfo.m_GuestList.Count; ++i)
                {
                    WeddingRoomPlayer guest = roomInfo.m_GuestList[i]; ;
                    if (guest != null)
                    {
                        m_GuestList.Add(guest);
                        // A role ID of 0 is never treated as the main player.
                        if (guest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(guest.m_RoleId))
                        {                           
                            m_MeInfo = guest;
                        }
                        PlayerBase player = null;
                        // The identity check limits reuse of CommonLogicData.MainPlayer to the one
                        // matching guest. Every other guest gets a new role logic from UnityLogic,
                        // or null when UnityLogic is missing.
                        if (m_MeInfo == guest)
                        {
                            player = CommonLogicData.MainPlayer;
                        }
                        else if (CommonLogicData.UnityLogic!=null)
                        {
                            player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
                        }
                        if (player != null)
                        {
                            player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                            player.RoleAttr.RoleOrient = guest.m_fOrient;
                            player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
                        }
                        // A null player is still appended, so this loop adds exactly one
                        // m_WeddingPlayer entry per guest. The lookup methods later log an error
                        // for such null entries.
                        m_WeddingPlayer.Add(player);
                        // DestroyPlayer and ReplacePlayer reach the player through this back-link.
                        guest.m_Player = player;
                    }
                }
            }
            else
            {
                Debug.Log("Serialize Wedding Room Error: roomInfo is null");
            }
        }

        /// <summary>
        /// Coroutine that records a single arriving guest the same way SerializeWeddingRoom does,
        /// except that the guest is never matched against the main player. The rest runs only if
        /// the current scene has an IWeddingOutScene component. In that case it builds hallway
        /// physics one step per frame, then notifies the scene and sets the title.
        /// </summary>
        public static IEnumerator EnterPlayer(WeddingRoomPlayer guest)
        {
            if (guest != null)
            {
                m_GuestList.Add(guest);
                PlayerBase player = null;
                if (CommonLogicData.UnityLogic != null)
                {
                    player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
                }
                if (player != null)
                {
                    player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                    player.RoleAttr.RoleOrient = guest.m_fOrient;
                    player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
                }

                m_WeddingPlayer.Add(player);
                guest.m_Player = player;

                IWeddingOutScene uiRoom = GetWeddingOutScene();
                if (uiRoom != null)
                {
                    IEnumerator itor = player.CreatePhysics(true, PhysicsType.Type_Hallway);
                    while (itor.MoveNext())
                        yield return null;
                    // NewPlayerEnter runs only after physics creation has finished, so the scene
                    // receives a player whose physics already exists.
                    uiRoom.NewPlayerEnter(guest, player);
                    player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                }
            }
            else
            {
                Debug.Log("Enter Player Error: guest is null");
            }
        }

        /// <summary>
        /// Builds a local minister record with sex 1 and a name taken from the tips table, creates
        /// its role logic, and adds both to the lists. No position, move type or physics is set
        /// here.
        /// </summary>
        public static WeddingRoomPlayer CreateNPCMinister()
        {
            WeddingRoomPlayer guest = new WeddingRoomPlayer();
            guest.m_PlayerType		= (byte)WeddingPlayerType.WEDDING_POSITION_MINISTER;
            guest.m_RoleSex			= 1;
            guest.m_RoleName		= SystemTips.GetTipsContent("Wedding_MinisterName");
            m_GuestList.Add(guest);

            PlayerBase player = null;
            if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
            }
            m_WeddingPlayer.Add(player);
            guest.m_Player = player;
            return guest;
        }

        /// <summary>
        /// Removes the guest record and the player separately by role ID, and either one may be
        /// missing. The player leaves the list at once, while its teardown runs as a coroutine on
        /// MainCoroutine. VehicleData.PlayerQuitRoom is called even when nothing was found.
        /// </summary>
        public static void QuitPlayer(UInt32 roleId)
        {
            WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
            if (guest != null)
            {
                m_GuestList.Remove(guest);
            }

            PlayerBase player = GetWeddingPlayerById(roleId);
            if (player != null)
            {
                m_WeddingPlayer.Remove(player);
                MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(player));
            }
            VehicleData.PlayerQuitRoom(roleId);
        }

        /// <summary>
        /// Runs DestroyPlayer to completion, yielding one frame per step. A null player does
        /// nothing.
        /// </summary>
        static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
        {
            if (newPlayer!=null)
            {
                IEnumerator itor = newPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Starts hallway physics creation for each non-main player and advances all of them
        /// together. Once per frame, each pending iterator is stepped once and dropped when it
        /// finishes, so the total wait follows the slowest creation rather than the sum. The main
        /// player is skipped because its physics already exists.
        /// </summary>
        public static IEnumerator CreateAllWeddingPlayer()
        {
            List<IEnumerator> createlist = new List<IEnumerator>();
            for(int j = 0, weddingCount = m_WeddingPlayer.Count; j < weddingCount; ++j)
            {
                PlayerBase player = m_WeddingPlayer[j];
                if (player!=null)
                {
                    if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID) == false)
                    {
                        IEnumerator itor = player.CreatePhysics(true, PhysicsType.Type_Hallway);
                        createlist.Add(itor);
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed.PlayerBase can not be null.");
                }
            }
            while (createlist.Count != 0)
            {
                // The yield comes before the first MoveNext, so no creation step runs until the
                // next frame.
                yield return null;
                for (int i = 0; i < createlist.Count; ++i)
                {
                    if (createlist[i].MoveNext() == false)
                    {
                        createlist.RemoveAt(i);
                    }
                }
            }

            
            // Titles are set only after all physics creation is done. Guests whose player is
            // missing, or has no RoleTitle, are skipped.
            for (int i = 0, listCount=m_GuestList.Count; i < listCount; ++i)
            {
                WeddingRoomPlayer guest = m_GuestList[i];
                if (guest != null)
                {
                    PlayerBase player = GetWeddingPlayerById(guest.m_RoleId);
                    if (player != null && player.RoleTitle != null)
                    {
                        player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed.WeddingRoomPlayer can not be null.");
                }
            }
        }

		/// <summary>
		/// For each guest with a found player and a nonzero vehicle owner ID, registers the guest
		/// as a passenger in the in-wedding scene. A rider who is not the owner also follows the
		/// owner's transform, stops syncing its own movement and plays the seat animation, and each
		/// animation finishes before the next guest. Example: guest 5 on owner 9's vehicle gives
		/// AddPassenger(5, 9) and follow target player 9. An owner with its own ID gets only
		/// AddPassenger.
		/// </summary>
		public static IEnumerator CheckAllWeddingPlayerVehicle()
		{
			IEnumerator itor = null;
            for (int i = 0; i < m_GuestList.Count; ++i)
			{
				WeddingRoomPlayer tempGuest = m_GuestList[i];
                if (tempGuest != null)
                {
                    PlayerBase tempPlayer = GetWeddingPlayerById(tempGuest.m_RoleId);
                    if (tempPlayer != null && tempGuest.m_nCurVehicleOwnerID != 0)
                    {
                        VehicleData.m_SceneID = (int)EWeddingSceneID.EWedding_InWeddingSceneID;
                        VehicleData.AddPassenger(tempGuest.m_RoleId, tempGuest.m_nCurVehicleOwnerID);
                        if (tempGuest.m_RoleId != tempGuest.m_nCurVehicleOwnerID)
                        {
                            PlayerBase tempOwnerPlayer = GetWeddingPlayerById(tempGuest.m_nCurVehicleOwnerID);
                            if (tempOwnerPlayer != null && tempPlayer.MovementMotor != null)
                            {
                                tempPlayer.MovementMotor.SetFollowTarget(tempOwnerPlayer.transform, 0, 0, null);
                            }
                            IPlayerMoveController tempCrtl = tempPlayer.gameObject.GetComponent<IPlayerMoveController>();
                            if (tempCrtl != null)
                            {
                                tempCrtl.SetSyncMoveInfo(false);
                            }
                            if (tempPlayer.RoleStyle != null)
                            {
                                VehicleInfo tempInfo = PrideLor.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByID(tempGuest.m_nCurVehicleID);
                                if (tempInfo != null)
                                {
                                    itor = tempPlayer.RoleStyle.AddVehicleAnimationWithInfo(tempGuest.m_nCurVehicleOwnerID, tempGuest.m_nCurVehiclePos, tempInfo);
                                    while (itor.MoveNext())
                                        yield return null;
                                }
                            }

                        }
                    }
                }
			}
		}

        /// <summary>
        /// Linear search that returns the first record with this role ID, or null. Null entries are
        /// logged and skipped.
        /// </summary>
        public static WeddingRoomPlayer GetWeddingGuestById(UInt32 roleId)
        {
            WeddingRoomPlayer result = null;
            for (int i = 0, listCount = m_GuestList.Count; i < listCount; ++i)
            {
                WeddingRoomPlayer guest = m_GuestList[i];
                if (guest != null)
                {
                    if (guest.m_RoleId == roleId)
                    {
                        result = guest;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData GetWeddingGuestById failed.WeddingRoomPlayer can not be null.");
                }
            }
            return result;
        }

        /// <summary>
        /// Same search over m_WeddingPlayer, comparing RoleAttr.RoleID.
        /// </summary>
        public static PlayerBase GetWeddingPlayerById(UInt32 roleId)
        {
            PlayerBase result = null;
            for (int i = 0, playerCount = m_WeddingPlayer.Count; i < playerCount; ++i)
            {
                PlayerBase player = m_WeddingPlayer[i];
                if (player != null)
                {
                    if (player.RoleAttr.RoleID == roleId)
                    {
                        result = player;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData GetWeddingPlayerById failed.PlayerBase can not be null.");
                }
            }
            return result;
        }

        /// <summary>
        /// True when some guest record carries m_GroomId. IsBrideInRoom does the same with
        /// m_BrideId.
        /// </summary>
        public static bool IsGroomInRoom()
        {
            bool result = false;
            WeddingRoomPlayer info = GetWeddingGuestById(m_GroomId);
            if (info != null)
            {
                result = true;
            }
            return result;
        }

        public static bool IsBrideInRoom()
        {
            bool result = false;
            WeddingRoomPlayer info = GetWeddingGuestById(m_BrideId);
            if (info != null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Counts the records that are neither groom nor bride. Example: 6 records with both
        /// present gives 4, and with only the groom present gives 5.
        /// </summary>
        public static int GetGuestCount()
        {
            int count = m_GuestList.Count;
            if (IsGroomInRoom())
            {
                --count;
            }
            if (IsBrideInRoom())
            {
                --count;
            }
            return count;
        }

        /// <summary>
        /// m_HasPwd follows whether the new value is null or empty. The string is stored exactly as
        /// passed, which can be null.
        /// </summary>
        public static void ChangeWeddingRoomPwd(string roomPwd)
        {
            if (!string.IsNullOrEmpty(roomPwd))
            {
                m_HasPwd = true;
            }
            else
            {
                m_HasPwd = false;
            }
            m_WeddingRoomPwd = roomPwd;
        }

        /// <summary>
        /// Updates the record's type and the shown title independently, and either one may be
        /// absent. The title uses the player's RoleAttr name, not the record's m_RoleName.
        /// </summary>
        public static void SetWeddingPlayerType(UInt32 roleId, byte type)
        {
            WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
            if (guest != null)
            {
                guest.m_PlayerType = type;
            }
            PlayerBase player = GetWeddingPlayerById(roleId);
            if (player != null && player.RoleTitle != null)
            {
                player.RoleTitle.SetWeddingPlayerType(type, player.RoleAttr.RoleName);
            }
        }

        public static void HidePlayerChatBubble()
        {
            for (int i = 0; i < m_WeddingPlayer.Count; ++i)
            {
                m_WeddingPlayer[i].HideChatBubble();
            }
        }

        public static void WeddingStart()
        {
            m_StartWedding = true;
        }

        public static void WeddingEnd()
        {
            m_StartWedding = false;
        }

        /// <summary>
        /// Clears groom, bride, host and remaining time, but keeps the room ID, name and guest
        /// lists. Every guest is demoted to WEDDING_POSITION_GUEST through SetWeddingPlayerType,
        /// which also refreshes their titles.
        /// </summary>
        public static void WeddingRoomNotValid()
        {
            m_GroomId = 0;
            m_BrideId = 0;
            m_IsHost = false;
            m_WeddingTimeRemain = 0f;
            for (int i = 0, guestCount = m_GuestList.Count; i < guestCount; ++i)
            {
                WeddingRoomPlayer guest = m_GuestList[i];
                if (guest != null)
                {
                    SetWeddingPlayerType(guest.m_RoleId, (byte)WeddingPlayerType.WEDDING_POSITION_GUEST);
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData WeddingRoomNotValid failed.WeddingRoomPlayer can not be null.");
                }
            }
        }

        /// <summary>
        /// The argument must be a boxed byte. Unboxing a boxed int or enum with (byte) throws
        /// InvalidCastException.
        /// </summary>
        public static IEnumerator QuitRoom(object obj)
        {
            EWeddingRoomQuitTo hallId = (EWeddingRoomQuitTo)(byte)obj;
            IEnumerator itor = QuitRoom(hallId);
            while (itor.MoveNext())
                yield return null;
        }

        /// <summary>
        /// Waits until room creation is no longer flagged, then destroys the room.
        /// QuitTo_FriendFollow only switches the main player to World style. Any other target
        /// returns to the world with ui_weddinghall for the wedding hall, ui_lanternworld for the
        /// lantern world, or UIFlag.none otherwise.
        /// </summary>
        public static IEnumerator QuitRoom(EWeddingRoomQuitTo hallId)
        {
            while (m_IsCreatingRoom)
            {
                yield return null;
            }
            DestroyRoom();
            if (hallId == EWeddingRoomQuitTo.QuitTo_FriendFollow)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null)
                {
                    player.CurrentStyle = PlayerStyleType.World;
                }
            }
            else
            {
                UIFlag backToFlag = UIFlag.none;
                if (hallId == EWeddingRoomQuitTo.QuitTo_WeddingHall)
                {
                    backToFlag = UIFlag.ui_weddinghall;
                }
                else if (hallId == EWeddingRoomQuitTo.QuitTo_LanternWorld)
                {
                    backToFlag = UIFlag.ui_lanternworld;
                }
                
                if(CommonLogicData.UnityLogic!=null)
                {
                    IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(backToFlag, new BackToWorldData());
                    while (itor.MoveNext())
                        yield return null;
                }
            }
        }

        /// <summary>
        /// Resets the header fields first, then tears down the hallway players, the copied players
        /// and the scene effect, in that order.
        /// </summary>
        public static void DestroyRoom()
        {
            m_WeddingRoomId = 0;
            m_WeddingRoomName = string.Empty;
            m_GroomId = 0;
            m_BrideId = 0;
            m_HasPwd = false;
            m_WeddingRoomPwd = string.Empty;
            m_IsHost = false;
            m_WeddingType = 0;
            m_WeddingTimeRemain = 0f;
            m_IsCreatingRoom = false;
            m_StartWedding = false;
            DestroyWeddingOutPlayer();
            DestroyWeddingInPlayer();
            ReleaseEffect();
        }

        /// <summary>
        /// Clears the guest records and empties m_WeddingPlayer. Non-main players are nulled in
        /// place and destroyed by coroutine. The main player survives: its name title is restored,
        /// it is moved to the origin with zero rotation and given the default move type, its bubble
        /// is hidden, and it leaves vehicle room state.
        /// </summary>
        public static void DestroyWeddingOutPlayer()
        {
            m_MeInfo = null;
            m_GuestList.Clear();
            for (int i = 0; i < m_WeddingPlayer.Count; ++i)
            {
                if (m_WeddingPlayer[i] != null)
                {
                    bool isMain = CommonLogicData.IsMainPlayer(m_WeddingPlayer[i].RoleAttr.RoleID);
                    if (!isMain)
                    {
                        PlayerBase tempPlayer = m_WeddingPlayer[i];
                        m_WeddingPlayer[i] = null;
                        MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(tempPlayer));
                    }
                    else
                    {
                        m_WeddingPlayer[i].RoleTitle.SetPlayerName(m_WeddingPlayer[i].RoleAttr.RoleName, isMain);
                        m_WeddingPlayer[i].transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
                        m_WeddingPlayer[i].transform.position = Vector3.zero;
                        m_WeddingPlayer[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                        m_WeddingPlayer[i].HideChatBubble();
                        VehicleData.QuitRoomUnloard();
                        VehicleData.QuitRoom(0);
                    }
                }
            }
            m_WeddingPlayer.Clear();
        }

        /// <summary>
        /// Each copy is nulled in the list before its destroy coroutine starts, and the list is
        /// cleared afterwards.
        /// </summary>
        public static void DestroyWeddingInPlayer()
        {
            for (int i = 0; i < m_WeddingInPlayer.Count; ++i)
            {
                PlayerBase tempPlayer = m_WeddingInPlayer[i];
                m_WeddingInPlayer[i] = null;
                if (tempPlayer != null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(tempPlayer));
                }
            }
            m_WeddingInPlayer.Clear();
        }

        /// <summary>
        /// Destroys one guest's player and unlinks it, but keeps the guest record. The main player
        /// is never removed or destroyed here.
        /// </summary>
        public static IEnumerator DestroyPlayer(WeddingRoomPlayer guest)
        {
            if (guest != null)
            {
                PlayerBase srcPlayer = (PlayerBase)guest.m_Player;
                if (srcPlayer != null && !CommonLogicData.IsMainPlayer(srcPlayer.RoleAttr.RoleID))
                {
                    m_WeddingPlayer.Remove(srcPlayer);
                    guest.m_Player = null;
                    IEnumerator itor = DestoryPlayerAsync(srcPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }


        /// <summary>
        /// 显示、隐藏传入玩家的名字
        /// </summary>
        public static void ShowPlayerTitle(bool bShow)
        {
            int tempCount = m_WeddingInPlayer.Count;
            for (int i = 0; i < tempCount; ++i)
            {
                PlayerBase tempPlayer = m_WeddingInPlayer[i];
                if (tempPlayer != null && tempPlayer.RoleTitle != null)
                {
                    tempPlayer.RoleTitle.EnableTitle(bShow);
                }
            }
        }

        /// <summary>
        /// Copies the guest's player onto targetGO, builds physics of the given type, sets the
        /// title and resets the scale to 1. For bride, groom and minister it also strips hand,
        /// shoulder, wing and hip parts, each gene effect and the vehicle, then resets body size,
        /// finishing each unload before the next. guest must not be null. The result is appended
        /// even when it is null.
        /// </summary>
        public static IEnumerator ReplacePlayer(WeddingRoomPlayer guest, GameObject targetGO, PhysicsType pType)
        {
            PlayerBase tempPlayer = (PlayerBase)guest.m_Player;
            PlayerBase player = null;
            if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CopyLogic(tempPlayer, targetGO);
            }
            if (player != null)
            {
                IEnumerator itor = player.CreatePhysics(true, pType);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                if (player.RoleTitle != null)
                {
                    player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                }
                player.transform.localScale = Vector3.one;

                if (guest.m_PlayerType == (byte)WeddingPlayerType.WEDDING_POSITION_BRIDE
                    || guest.m_PlayerType == (byte)WeddingPlayerType.WEDDING_POSITION_GROOM
                    || guest.m_PlayerType == (byte)WeddingPlayerType.WEDDING_POSITION_MINISTER)
                {
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    if (player.RoleGene != null)
                    {
                        var geneList = player.RoleGene.AllGene;
                        // One effect unload per gene key in AllGene.
                        foreach (var geneDataKvp in geneList)
                        {
                            itor = player.UnloadEffectPartAsync(geneDataKvp.Key, false);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                    itor = player.UnloadVehicleAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    player.ChangeBodySizeScale(1);
                }
            }
            m_WeddingInPlayer.Add(player);
        }

        /// <summary>
        /// Renames every guest record with the matching role ID. Titles already on screen are not
        /// touched here.
        /// </summary>
        public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
        {
            for (int i = 0; i < m_GuestList.Count; i++)
            {
                if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == msg.m_nRoleId)
                {
                    m_GuestList[i].m_RoleName = msg.m_str;
                }
            }
        }

        /// <summary>
        /// Clears the field before Destroy, releases the loaded asset chosen by the current bless
        /// value, then zeroes the bless value.
        /// </summary>
        private static void ReleaseEffect()
        {
            if (m_WeddingEffect != null)
            {
                GameObject TempObj = m_WeddingEffect;
                m_WeddingEffect = null;
                UnityEngine.Object.Destroy(TempObj);

                CWeddingSceneEffectInfo info = PrideLor.Client.Data.StaticData.EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(m_nBlessValue);
                if (info != null)
                {
                    EffectLoader.ReleaseEffect(info.m_EffectName, null);
                }
                m_nBlessValue = 0;
            }
        }

        /// <summary>
        /// Returns null when there is no current scene behaviour or it lacks an IWeddingOutScene
        /// component.
        /// </summary>
        private static IWeddingOutScene GetWeddingOutScene()
        {
            IWeddingOutScene uiRoom = null;
            if (CommonLogicData.CurrentSceneBehaviour!=null)
            {
                uiRoom = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IWeddingOutScene>();
            }
            return uiRoom;
        }
        #endregion
    }
}
