/*
 * Keeps the room the client is in as static fields, plus two lists filled side by side: guest
 * records and their avatars. Server events become record updates and scene messages.
 * SerializeAmusementRoom builds the room from a snapshot; the Create, Check, SetAll and DoAll
 * methods then bring avatars, rides, scene items, device use, poses and events into line once the
 * scene is up, and later messages go through the guest and action handlers. Guests and avatars are
 * looked up by role id. The quit coroutines wait out room creation, then DestroyRoom clears
 * everything before the client returns to the world.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// Static state of the one amusement room (or catwalk back-stage room) the client is in: the
    /// room fields, the guests as the server sent them (m_GuestList) and their avatars
    /// (m_AmusementPlayer, one per guest, the main player reusing MainPlayer). DestroyRoom returns
    /// everything to its empty defaults.
    /// </summary>
    public class AmusementData
    {
        #region Property
        /// <summary>
        /// Zero means no room.
        /// </summary>
        public static uint m_RoomId = 0;
        public static string m_RoomName = string.Empty;
        public static string m_RoomPwd = string.Empty;
        public static bool m_HasPwd = false;
        public static bool m_IsHost = false;
        public static int m_SceneId = 0;
        /// <summary>
        /// Chooses the path: DoAllAmusementAction does nothing when this is true, and the two
        /// catwalk variants do nothing when it is false.
        /// </summary>
        public static bool m_isCatWalk = false;
        public static int m_RoomCapacity = 0;
        public static uint m_RoomColor = 0;
        public static int m_ClothEffectTransformID = 0;
        /// <summary>
        /// QuitRoom waits while this is true. DestroyRoom, and therefore SerializeAmusementRoom,
        /// sets it back to false.
        /// </summary>
        public static bool m_IsCreatingRoom = false;

        /// <summary>
        /// The main player's own guest entry; set while serializing the room.
        /// </summary>
        public static AmusementPlayer m_MeInfo = null;
        /// <summary>
        /// The scene item the main player uses, 0 for none.
        /// </summary>
        public static int m_MeItemIndex = 0;
        /// <summary>
        /// The pose the main player holds, 0 for none.
        /// </summary>
        public static int m_MePoseID = 0;

        /// <summary>
        /// Guest records in entry order. ListIDs, the actions and the catwalk replays all walk this
        /// list.
        /// </summary>
        public static List<AmusementPlayer> m_GuestList = new List<AmusementPlayer>();
        /// <summary>
        /// May hold null where no avatar could be made, so every read checks for null. AddGuest
        /// adds an entry here together with its guest record, but removal goes by role id and skips
        /// null avatars, so positions in the two lists can drift apart.
        /// </summary>
        public static List<PlayerBase> m_AmusementPlayer = new List<PlayerBase>();
        /// <summary>
        /// Scene events running when we entered; replayed once the scene is up.
        /// </summary>
        public static List<AmusementEventParam> m_EventList = new List<AmusementEventParam>();

        /// <summary>
        /// DestroyRoom resets this to false.
        /// </summary>
        private static bool s_IsPhotoMode = false;
        public static bool IsPhotoMode
        {
            get { return s_IsPhotoMode; }
            set { s_IsPhotoMode = value; }
        }

        /// <summary>
        /// Role ids of the guests, in the order they entered.
        /// </summary>
        public static List<uint> ListIDs
        {
            get
            {
                // A new list is built on each read, so changing it does not change the guests.
                List<uint> ids = new List<uint>();
                for (int i = 0; i < m_GuestList.Count; ++i)
                {
                    if (m_GuestList[i] != null)
                    {
                        ids.Add(m_GuestList[i].m_RoleId);
                    }
                }
                return ids;
            }
        }

        public static int MemberCount
        {
            // Counts guest records, which can exist without an avatar.
            get { return m_GuestList.Count; }
        }
        #endregion

        #region Room
        /// <summary>
        /// Fills the room from a full snapshot. The previous room is destroyed first so the lists
        /// never hold two rooms.
        /// </summary>
        public static void SerializeAmusementRoom(AmusementRoomInfo roomInfo)
        {
            // A null snapshot logs an error and returns before DestroyRoom, so the current room
            // stays as it was.
            if (roomInfo == null)
            {
                Debug.Log("Serialize Amusement Room Error: roomInfo is null");
                return;
            }
            // Besides clearing the lists, this also resets m_IsCreatingRoom and photo mode.
            DestroyRoom();
            m_RoomId = roomInfo.m_RoomID;
            m_RoomName = roomInfo.m_RoomName ?? string.Empty;
            m_RoomPwd = roomInfo.m_RoomPwd ?? string.Empty;
            m_HasPwd = roomInfo.m_HasPwd;
            m_IsHost = roomInfo.m_IsHost;
            m_SceneId = roomInfo.m_SceneID;
            m_isCatWalk = roomInfo.m_isCatWalk;
            m_RoomCapacity = roomInfo.m_RoomCapacity;
            m_RoomColor = roomInfo.m_RoomColor;
            m_ClothEffectTransformID = roomInfo.m_ClothEffectTransformID;
            // These events wait here until DoAllAmusementEvent replays and clears them.
            m_EventList.AddRange(roomInfo.m_EventList);
            for (int i = 0; i < roomInfo.m_PlayerList.Count; ++i)
            {
                AmusementPlayer guest = roomInfo.m_PlayerList[i];
                if (guest == null)
                {
                    continue;
                }
                // A role id of 0 is never taken as the main player. The first match sets m_MeInfo
                // and the main player's item and pose.
                if (guest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(guest.m_RoleId))
                {
                    m_MeInfo = guest;
                    m_MeItemIndex = guest.m_ItemIndex;
                    m_MePoseID = guest.m_PoseAniID;
                }
                // Compares references, so this is true only for the entry that was just recognised
                // as the main player (m_MeInfo was reset by DestroyRoom).
                AddGuest(guest, m_MeInfo == guest);
            }
        }

        /// <summary>
        /// Registers the guest and its avatar (the main player reuses MainPlayer).
        /// </summary>
        private static PlayerBase AddGuest(AmusementPlayer guest, bool isMe)
        {
            // The record is added before the avatar is made, so a guest is listed even when no
            // avatar can be built.
            m_GuestList.Add(guest);
            PlayerBase player = null;
            if (isMe)
            {
                // The main player's existing avatar is reused rather than a new one being built.
                player = CommonLogicData.MainPlayer;
            }
            else if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
            }
            // The snapshot's position, orientation and move type are applied to every avatar,
            // including MainPlayer.
            if (player != null)
            {
                player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                player.RoleAttr.RoleOrient = guest.m_fOrient;
                // The raw move type from the record is cast directly to PlayerMoveType.
                player.PlayerMoveType = (PlayerMoveType)guest.m_MoveType;
            }
            // A null player is added too, so one avatar entry is added for each guest added.
            m_AmusementPlayer.Add(player);
            return player;
        }

        /// <summary>
        /// Builds physics for every other guest's avatar, all stepped together one per frame.
        /// </summary>
        public static IEnumerator CreateAllAmusementPlayer()
        {
            // The main player is skipped; only the other guests' avatars get physics here.
            List<IEnumerator> createList = new List<IEnumerator>();
            for (int i = 0; i < m_AmusementPlayer.Count; ++i)
            {
                PlayerBase player = m_AmusementPlayer[i];
                if (player != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    createList.Add(player.CreatePhysics(true, PhysicsType.Type_Hallway));
                }
            }
            // Each round yields first and then advances every remaining enumerator once; values
            // they yield are not waited on. With enumerators of 1, 3 and 2 steps, the last one
            // finishes on its fourth call, so the loop takes four frames.
            while (createList.Count != 0)
            {
                yield return null;
                // Walking backwards lets RemoveAt run without skipping the next entry.
                for (int i = createList.Count - 1; i >= 0; --i)
                {
                    if (!createList[i].MoveNext())
                    {
                        createList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Puts passengers back on the vehicles they rode when we entered.
        /// </summary>
        public static IEnumerator CheckAllAmusePlayerVehicle()
        {
            for (int i = 0; i < m_GuestList.Count; ++i)
            {
                AmusementPlayer guest = m_GuestList[i];
                // An owner id of 0 means the guest is not on a vehicle.
                if (guest == null || guest.m_nCurVehicleOwnerID == 0)
                {
                    continue;
                }
                PlayerBase player = GetAmusementPlayerById(guest.m_RoleId);
                if (player == null)
                {
                    continue;
                }
                // The vehicle data is pointed at the amusement scene before each passenger is
                // added.
                VehicleData.m_SceneID = (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT;
                VehicleData.AddPassenger(guest.m_RoleId, guest.m_nCurVehicleOwnerID);
                // A guest who owns the vehicle is only registered. Only passengers are tied to the
                // owner, stop syncing their own moves and get the ride animation.
                if (guest.m_RoleId != guest.m_nCurVehicleOwnerID)
                {
                    PlayerBase owner = GetAmusementPlayerById(guest.m_nCurVehicleOwnerID);
                    if (owner != null && player.MovementMotor != null)
                    {
                        player.MovementMotor.SetFollowTarget(owner.transform, 0, 0, null);
                    }
                    IPlayerMoveController moveCtrl = player.gameObject.GetComponent<IPlayerMoveController>();
                    if (moveCtrl != null)
                    {
                        moveCtrl.SetSyncMoveInfo(false);
                    }
                    if (player.RoleStyle != null)
                    {
                        VehicleInfo vehicleInfo = StaticData.VehicleMgr.GetVehicleInfoByID(guest.m_nCurVehicleID);
                        if (vehicleInfo != null)
                        {
                            IEnumerator itor = player.RoleStyle.AddVehicleAnimationWithInfo(guest.m_nCurVehicleOwnerID, guest.m_nCurVehiclePos, vehicleInfo);
                            // Ride animations run one guest after another, so each passenger's
                            // setup waits until the one before it has finished.
                            while (itor.MoveNext())
                                yield return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every scene item starts open to all guests' invitations.
        /// </summary>
        public static void SetAllDeviceInviteType()
        {
            // With no scene behaviour, no item is changed.
            if (CSceneBehaviour.Current == null)
            {
                return;
            }
            foreach (KeyValuePair<int, ISceneItem> item in CSceneBehaviour.Current.GetSceneItemMap())
            {
                if (item.Value != null)
                {
                    item.Value.InviteType = (byte)DeviceInviteType.All;
                }
            }
        }

        /// <summary>
        /// Shows the device use and the poses the guests already had when we entered (normal room).
        /// </summary>
        public static void DoAllAmusementAction()
        {
            // In the catwalk room, device use and poses go through the two catwalk methods
            // instead, which a caller can invoke separately.
            if (m_isCatWalk)
            {
                return;
            }
            DoAllDeviceAction();
            DoAllPose();
        }

        public static void DoAllCatWalkAmusementAction()
        {
            if (m_isCatWalk)
            {
                DoAllDeviceAction();
            }
        }

        public static void DoAllCatWalkAmusementPose()
        {
            if (m_isCatWalk)
            {
                DoAllPose();
            }
        }

        private static void DoAllDeviceAction()
        {
            for (int i = 0; i < m_GuestList.Count; ++i)
            {
                AmusementPlayer guest = m_GuestList[i];
                if (guest != null && guest.m_ItemIndex != 0)
                {
                    // Replays device use with partner type 0, since the snapshot carries no
                    // partner type.
                    SendBehaviour("DoBehaviour", guest.m_RoleId, guest.m_ItemIndex, 0);
                }
            }
        }

        private static void DoAllPose()
        {
            for (int i = 0; i < m_GuestList.Count; ++i)
            {
                AmusementPlayer guest = m_GuestList[i];
                if (guest != null && guest.m_PoseAniID != 0)
                {
                    PlayPose(guest.m_RoleId, guest.m_PoseAniID);
                }
            }
        }

        /// <summary>
        /// Replays the scene events that were running when we entered, then forgets them.
        /// </summary>
        public static void DoAllAmusementEvent()
        {
            // Clearing the list afterwards means a second call replays nothing.
            for (int i = 0; i < m_EventList.Count; ++i)
            {
                DoAmusementEvent(m_EventList[i]);
            }
            m_EventList.Clear();
        }

        public static void DoAmusementEvent(AmusementEventParam param)
        {
            if (param != null && CSceneBehaviour.Current != null)
            {
                // DontRequireReceiver keeps the message from raising an error when no component
                // handles it.
                CSceneBehaviour.Current.gameObject.SendMessage("SetAmusementEvent", param, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion

        #region Guests
        /// <summary>
        /// A guest who joins after the room was built: registered, then given physics and placed
        /// by the scene if the amusement scene is loaded.
        /// </summary>
        public static IEnumerator EnterAmusementPlayer(AmusementPlayer guest)
        {
            // A null guest logs an error and ends the coroutine without registering anything.
            if (guest == null)
            {
                Debug.Log("Enter Amusement Player Error: guest is null");
                yield break;
            }
            // Always registered as another guest, so this builds a new avatar instead of reusing
            // MainPlayer.
            PlayerBase player = AddGuest(guest, false);
            IAmusementScene scene = GetAmusementScene();
            // Without a loaded amusement scene, the guest and avatar are registered but get no
            // physics and are not placed.
            if (player != null && scene != null)
            {
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Type_Hallway);
                while (itor.MoveNext())
                    yield return null;
                // The scene is told about the avatar only after its physics is complete.
                scene.NewPlayerEnter(player);
            }
        }

        /// <summary>
        /// Removes the guest record and its avatar; the avatar is destroyed in the background.
        /// </summary>
        public static void QuitAmusementPlayer(uint roleId)
        {
            // Record and avatar are looked up and removed separately, so a guest without an avatar
            // still leaves the list.
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            if (guest != null)
            {
                m_GuestList.Remove(guest);
            }
            PlayerBase player = GetAmusementPlayerById(roleId);
            if (player != null)
            {
                m_AmusementPlayer.Remove(player);
                // The main player's avatar leaves the list but is not destroyed.
                if (!CommonLogicData.IsMainPlayer(roleId))
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(player));
                }
            }
            // Vehicle data is told for any role id, even one that was not found.
            VehicleData.PlayerQuitRoom(roleId);
        }

        /// <summary>
        /// A guest leaving while on an item: the others on that item see it leave first.
        /// </summary>
        public static void RemoveItemUseState(uint roleId)
        {
            // Only a guest on an item needs this; OnStopUseItem then clears the item and tells the
            // scene.
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            if (guest != null && guest.m_ItemIndex != 0)
            {
                OnStopUseItem(roleId);
            }
        }

        public static void PromoteNewHost(uint newHostId, string roomPwd)
        {
            // The guest record is updated when it is found. The main player's own host flag and
            // password are set only when the new host is the main player.
            AmusementPlayer guest = GetAmusementGuestById(newHostId);
            if (guest != null)
            {
                guest.m_IsHost = true;
            }
            if (CommonLogicData.IsMainPlayer(newHostId))
            {
                m_IsHost = true;
                // The password is kept only when the main player becomes host.
                m_RoomPwd = roomPwd ?? string.Empty;
            }
        }

        public static void DismissOldHost(uint oldHostId)
        {
            // Clears the host flag on the guest record, and on the room when the old host is the
            // main player.
            AmusementPlayer guest = GetAmusementGuestById(oldHostId);
            if (guest != null)
            {
                guest.m_IsHost = false;
            }
            if (CommonLogicData.IsMainPlayer(oldHostId))
            {
                m_IsHost = false;
            }
        }

        public static void ChangeAmusementRoomInfo(string newName, string newPwd, bool hasPwd)
        {
            // Null name or password becomes empty.
            m_RoomName = newName ?? string.Empty;
            m_RoomPwd = newPwd ?? string.Empty;
            m_HasPwd = hasPwd;
        }

        public static AmusementPlayer GetAmusementGuestById(uint roleId)
        {
            // Linear search; the first record with the role id wins.
            for (int i = 0; i < m_GuestList.Count; ++i)
            {
                if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == roleId)
                {
                    return m_GuestList[i];
                }
            }
            return null;
        }

        public static PlayerBase GetAmusementPlayerById(uint roleId)
        {
            // Linear search that skips null avatars and avatars without attributes.
            for (int i = 0; i < m_AmusementPlayer.Count; ++i)
            {
                PlayerBase player = m_AmusementPlayer[i];
                if (player != null && player.RoleAttr != null && player.RoleAttr.RoleID == roleId)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// The other guests on the same scene item, in entry order.
        /// </summary>
        public static List<uint> GetOtherPlayerOnItem(int itemIndex, uint roleId)
        {
            List<uint> result = new List<uint>();
            // Item index 0 means no item, so no one is counted as sharing it.
            if (itemIndex == 0)
            {
                return result;
            }
            for (int i = 0; i < m_GuestList.Count; ++i)
            {
                AmusementPlayer guest = m_GuestList[i];
                // The asking role itself is left out.
                if (guest != null && guest.m_RoleId != roleId && guest.m_ItemIndex == itemIndex)
                {
                    result.Add(guest.m_RoleId);
                }
            }
            return result;
        }

        /// <summary>
        /// A guest's move: its stored position follows, and its avatar is returned for the
        /// caller to move, unless it sits on an item or holds a pose.
        /// </summary>
        public static PlayerBase OnPlayerMoveResult(GameMsg_S2C_PlayerMoveTo msg)
        {
            PlayerBase player = null;
            if (msg != null)
            {
                // The stored position follows every known guest. For example, a guest on item 3
                // gets its position stored, but null is returned and the avatar stays put.
                AmusementPlayer guest = GetAmusementGuestById(msg.m_nRoleID);
                if (guest != null)
                {
                    guest.m_fPosX = msg.m_fPosX;
                    guest.m_fPosY = msg.m_fPosY;
                    guest.m_fPosZ = msg.m_fPosZ;
                    // A guest on an item or holding a pose is left where it is; only a free
                    // guest's avatar is returned to be moved.
                    if (guest.m_ItemIndex == 0 && guest.m_PoseAniID == 0)
                    {
                        player = GetAmusementPlayerById(msg.m_nRoleID);
                        if (player != null)
                        {
                            player.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                        }
                    }
                }
            }
            return player;
        }

        public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
        {
            if (msg == null)
            {
                return;
            }
            // Every matching record is renamed, not only the first.
            for (int i = 0; i < m_GuestList.Count; i++)
            {
                if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == msg.m_nRoleId)
                {
                    m_GuestList[i].m_RoleName = msg.m_str;
                }
            }
        }

        public static void ShowPlayerTitle(bool bShow)
        {
            for (int i = 0; i < m_AmusementPlayer.Count; ++i)
            {
                PlayerBase player = m_AmusementPlayer[i];
                // Avatars without a title component are skipped.
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(bShow);
                }
            }
        }

        /// <summary>
        /// Photo mode zoom: every avatar's scale.
        /// </summary>
        public static void ChangePlayerScale(float scale)
        {
            for (int i = 0; i < m_AmusementPlayer.Count; ++i)
            {
                PlayerBase player = m_AmusementPlayer[i];
                if (player != null)
                {
                    // The scale is uniform; DestroyRoom sets the main player back to one.
                    player.transform.localScale = Vector3.one * scale;
                }
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// A guest took a scene item; m_MeItemIndex follows for the main player.
        /// </summary>
        public static void OnUseItem(uint roleId, int itemIndex, byte partnerType)
        {
            // The record and m_MeItemIndex are updated before the scene is told, so handlers
            // already see the new item.
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            if (guest != null)
            {
                guest.m_ItemIndex = itemIndex;
            }
            if (CommonLogicData.IsMainPlayer(roleId))
            {
                m_MeItemIndex = itemIndex;
            }
            SendBehaviour("DoBehaviour", roleId, itemIndex, partnerType);
        }

        /// <summary>
        /// A guest left its scene item. The guest is marked off the item before the scene undoes
        /// the clip, so a partner left behind goes back to the solo loop.
        /// </summary>
        public static void OnStopUseItem(uint roleId)
        {
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            // The item is read before anything is reset, because the scene needs to know which
            // item was left.
            int itemIndex = guest != null ? guest.m_ItemIndex : 0;
            if (CommonLogicData.IsMainPlayer(roleId))
            {
                // The main player falls back to m_MeItemIndex when its record shows no item. For
                // example, a record at 0 with m_MeItemIndex 5 still stops item 5.
                if (itemIndex == 0)
                {
                    itemIndex = m_MeItemIndex;
                }
                m_MeItemIndex = 0;
            }
            if (guest != null)
            {
                guest.m_ItemIndex = 0;
            }
            // No known item means no scene message.
            if (itemIndex != 0)
            {
                SendBehaviour("StopBehaviour", roleId, itemIndex, 0);
            }
        }

        public static void OnPose(uint roleId, int poseId)
        {
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            if (guest != null)
            {
                guest.m_PoseAniID = poseId;
            }
            // The record and m_MePoseID always take the new value, including 0.
            if (CommonLogicData.IsMainPlayer(roleId))
            {
                m_MePoseID = poseId;
            }
            // Pose 0 stops the action animation instead of playing a pose.
            if (poseId != 0)
            {
                PlayPose(roleId, poseId);
            }
            else
            {
                PlayerBase player = GetAmusementPlayerById(roleId);
                if (player != null)
                {
                    player.SendMessage("StopActionAnimation", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static void PlayPose(uint roleId, int poseId)
        {
            PlayerBase player = GetAmusementPlayerById(roleId);
            if (player == null || player.RoleAttr == null)
            {
                return;
            }
            // The id is narrowed to a byte and the pose is chosen by the avatar's sex. In
            // unchecked code, 300 becomes 44.
            PoseInfo poseInfo = StaticData.PoseMgr.GetPoseByID((byte)poseId, player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female);
            if (poseInfo != null)
            {
                player.SendMessage("PlayActionAnimation", poseInfo.StrAniName, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static void SendBehaviour(string method, uint roleId, int itemIndex, byte partnerType)
        {
            // Without a scene behaviour, nothing is sent.
            if (CSceneBehaviour.Current == null)
            {
                return;
            }
            SceneBehaviourParam param = new SceneBehaviourParam();
            param.m_Player = GetAmusementPlayerById(roleId);
            param.m_SceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
            param.m_PartnerType = partnerType;
            // Both the avatar and the scene item must exist, otherwise the call is silently
            // dropped.
            if (param.m_Player != null && param.m_SceneItem != null)
            {
                CSceneBehaviour.Current.gameObject.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion

        #region Quit
        /// <summary>
        /// SceneSwitchMgr callback for GameMsg_S2C_QuitAmusementRoomSuc (a RoomQuitInfo whose
        /// destination is a RoomQuitToOther).
        /// </summary>
        public static IEnumerator QuitNormalAmusementRoom(object obj)
        {
            RoomQuitInfo quitInfo = obj as RoomQuitInfo;
            // Anything that is not a RoomQuitInfo is treated as going back to the world.
            RoomQuitToOther quitTo = quitInfo != null ? (RoomQuitToOther)quitInfo.m_nQuitTo : RoomQuitToOther.World;
            UIFlag backTo = UIFlag.ui_world;
            // AmusementHall and Lantern get their own UI; FriendFollow skips the return to the
            // world; any other destination returns to the world UI.
            if (quitTo == RoomQuitToOther.AmusementHall)
            {
                backTo = UIFlag.ui_amusementhall;
            }
            else if (quitTo == RoomQuitToOther.Lantern)
            {
                backTo = UIFlag.ui_lanternworld;
            }
            IEnumerator itor = QuitRoom(quitInfo, quitTo == RoomQuitToOther.FriendFollow, backTo);
            while (itor.MoveNext())
                yield return null;
        }

        /// <summary>
        /// SceneSwitchMgr callback for the catwalk back-stage room (destination a RoomQuitTo).
        /// </summary>
        public static IEnumerator QuitCatWalkAmusementRoom(object obj)
        {
            RoomQuitInfo quitInfo = obj as RoomQuitInfo;
            RoomQuitTo quitTo = quitInfo != null ? (RoomQuitTo)quitInfo.m_nQuitTo : RoomQuitTo.World;
            // The catwalk room only tells Lantern from the world and never follows a friend.
            UIFlag backTo = quitTo == RoomQuitTo.Lantern ? UIFlag.ui_lanternworld : UIFlag.ui_world;
            IEnumerator itor = QuitRoom(quitInfo, false, backTo);
            while (itor.MoveNext())
                yield return null;
        }

        private static IEnumerator QuitRoom(RoomQuitInfo quitInfo, bool friendFollow, UIFlag backTo)
        {
            // Waits while a room is being built, so DestroyRoom does not clear it mid-build.
            while (m_IsCreatingRoom)
            {
                yield return null;
            }
            DestroyRoom();
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // When following a friend, only the main player's style switches to World; no UI is
            // changed.
            if (friendFollow)
            {
                if (mainPlayer != null)
                {
                    mainPlayer.CurrentStyle = PlayerStyleType.World;
                }
            }
            else if (CommonLogicData.UnityLogic != null)
            {
                IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(backTo, new BackToWorldData());
                while (itor.MoveNext())
                    yield return null;
            }
        }

        /// <summary>
        /// Resets every room field; other avatars are destroyed in the background, the main player
        /// is kept and put back to a plain state.
        /// </summary>
        public static void DestroyRoom()
        {
            m_RoomId = 0;
            m_RoomName = string.Empty;
            m_RoomPwd = string.Empty;
            m_HasPwd = false;
            m_IsHost = false;
            m_SceneId = 0;
            m_isCatWalk = false;
            m_RoomCapacity = 0;
            m_RoomColor = 0;
            m_ClothEffectTransformID = 0;
            m_IsCreatingRoom = false;
            m_MeInfo = null;
            m_MeItemIndex = 0;
            m_MePoseID = 0;
            s_IsPhotoMode = false;
            m_EventList.Clear();
            m_GuestList.Clear();
            for (int i = 0; i < m_AmusementPlayer.Count; ++i)
            {
                PlayerBase player = m_AmusementPlayer[i];
                // Each slot is cleared before its avatar is handed off, so nothing in the list
                // points to an avatar being destroyed.
                m_AmusementPlayer[i] = null;
                if (player == null)
                {
                    continue;
                }
                // Other guests are destroyed in the background. The main player keeps its avatar,
                // has its scale, chat bubble and vehicle state reset, and leaves the room.
                if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(player));
                }
                else
                {
                    player.transform.localScale = Vector3.one;
                    player.HideChatBubble();
                    VehicleData.QuitRoomUnloard();
                    VehicleData.QuitRoom(0);
                }
            }
            // Removes the now-null slots so the list starts empty.
            m_AmusementPlayer.Clear();
        }

        private static IEnumerator DestroyPlayerAsync(PlayerBase player)
        {
            if (player != null)
            {
                // Runs DestroyPlayer one step per frame.
                IEnumerator itor = player.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        private static IAmusementScene GetAmusementScene()
        {
            IAmusementScene scene = null;
            // Reads the scene from CommonLogicData.CurrentSceneBehaviour; null when there is none
            // or when it has no IAmusementScene component.
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                scene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IAmusementScene>();
            }
            return scene;
        }
        #endregion
    }
}
