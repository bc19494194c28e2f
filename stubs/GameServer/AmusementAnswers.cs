// Stand-in for the game server's amusement park: the room list, creating, entering and leaving an amusement room,
// invitations into a room and onto a device, devices and poses, the state graphs' sync (PlayMaker) and the time egg.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.TimeEgg;
using Stage.Enum;

namespace GameServer
{
    /// <summary>
    /// The amusement rooms of the run. The creator is the host; a room with a password asks for it
    /// on entering; the last one out closes the room, and when the host leaves the next guest hosts.
    /// A guest uses one device at a time (leaving the room gets off it) and may invite another guest
    /// onto it; what a guest does (device, pose) and a state graph's event are told to the room.
    /// Roles have no time eggs here.
    /// </summary>
    public class AmusementAnswers
    {
        public const int PageSize = 6;
        public const byte Capacity = 8;

        public class AmuseRoom
        {
            public uint m_nRoomID;
            public string m_strName = string.Empty;
            public string m_strPwd = string.Empty;
            public byte m_nScene;
            /// <summary>
            /// The theme (cloth effect transform) of a theme room switched to this room; 0: none.
            /// </summary>
            public uint m_nTheme;
            public Session m_Host;
            public List<Session> m_Guests = new List<Session>();
            public Dictionary<Session, byte> m_Device = new Dictionary<Session, byte>();
            public Dictionary<Session, int> m_Pose = new Dictionary<Session, int>();
            /// <summary>
            /// A guest invited onto another's device: the invitee and the inviter.
            /// </summary>
            public Dictionary<Session, Session> m_DeviceInvites = new Dictionary<Session, Session>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly List<AmuseRoom> m_Rooms = new List<AmuseRoom>();
        private readonly Dictionary<Session, AmuseRoom> m_RoomOf = new Dictionary<Session, AmuseRoom>();
        private uint m_nNextRoomID = 1;

        public AmusementAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static AmusementAnswers Attach(GameServer server, ItemAnswers items)
        {
            AmusementAnswers amuse = new AmusementAnswers(server, items);
            server.Register(GameMsgType.MSG_C2S_GetAmuseRoomList, amuse.OnGetRoomList);
            server.Register(GameMsgType.MSG_C2S_CreateAmuseRoom, amuse.OnCreateRoom);
            server.Register(GameMsgType.MSG_C2S_TryEnterAmuseRoom, amuse.OnTryEnterRoom);
            server.Register(GameMsgType.MSG_C2S_EnterAmuseRoom, amuse.OnEnterRoom);
            server.Register(GameMsgType.MSG_C2S_QuitAmuseRoom, amuse.OnQuitRoom);
            server.Register(GameMsgType.MSG_C2S_DoAmusementAction, amuse.OnDoAction);
            server.Register(GameMsgType.MSG_C2S_AmuseInvitePlayer, amuse.OnInvitePlayer);
            server.Register(GameMsgType.MSG_C2S_AmuseInviteeResponse, amuse.OnInviteResponse);
            server.Register(GameMsgType.MSG_C2S_PlayMakerSync, amuse.OnPlayMakerSync);
            server.Register(GameMsgType.MSG_C2S_QueryTimeEggReward, amuse.OnQueryTimeEggReward);
            server.RoleEntered.Add(amuse.SendTimeEggs);
            server.RoomMates.Add(amuse.MatesOf);
            return amuse;
        }

        /// <summary>
        /// The guests of the amusement room the role walks in; null when it is in none.
        /// </summary>
        private IEnumerable<uint> MatesOf(Session session, SceneMove scene)
        {
            AmuseRoom room;
            if (scene != SceneMove.Amusement || !m_RoomOf.TryGetValue(session, out room))
            {
                return null;
            }
            return room.m_Guests.ConvertAll(guest => guest.m_Account.m_Role.m_nRoleID);
        }

        private void OnGetRoomList(Session session, GameMsgType msgType, byte[] body)
        {
            RoomListIn req = m_Server.Read<RoomListIn>(session, body);
            if (req == null)
            {
                return;
            }
            int first = req.m_RequestPage * PageSize;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetAmuseRoomListRes, w =>
            {
                w.PutUShort(req.m_RequestPage);
                w.PutUShort((ushort)m_Rooms.Count);
                int count = Math.Max(0, Math.Min(PageSize, m_Rooms.Count - first));
                w.PutUShort((ushort)count);
                for (int i = first; i < first + count; ++i)
                {
                    AmuseRoom room = m_Rooms[i];
                    w.PutUInt(room.m_nRoomID);
                    w.PutString(room.m_strName);
                    w.PutBool(room.m_strPwd.Length > 0);
                    w.PutByte(room.m_nScene);
                    w.PutByte(0);
                    w.PutBool(false);
                    w.PutUShort((ushort)room.m_Guests.Count);
                    foreach (Session guest in room.m_Guests)
                    {
                        w.PutByte(guest.m_Account.m_Role.m_nSex);
                    }
                }
            }));
        }

        private void OnCreateRoom(Session session, GameMsgType msgType, byte[] body)
        {
            CreateRoomIn req = m_Server.Read<CreateRoomIn>(session, body);
            if (req == null || session.Role == null)
            {
                return;
            }
            if (m_RoomOf.ContainsKey(session))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateAmuseRoomFail, w => w.PutString("AmuseRoom_AlreadyInRoom")));
                return;
            }
            AmuseRoom room = new AmuseRoom() { m_nRoomID = m_nNextRoomID++, m_strName = req.m_RoomName, m_strPwd = req.m_Password, m_nScene = req.m_SceneID, m_Host = session };
            m_Rooms.Add(room);
            Join(session, room);
        }

        /// <summary>
        /// A theme room switched to an amusement room of its theme's scene: its host hosts it, and its
        /// other players enter it.
        /// </summary>
        public void OpenThemeRoom(List<Session> players, Session host, string name, byte scene, uint theme)
        {
            AmuseRoom room = new AmuseRoom() { m_nRoomID = m_nNextRoomID++, m_strName = name, m_nScene = scene, m_nTheme = theme, m_Host = host };
            m_Rooms.Add(room);
            Join(host, room);
            foreach (Session player in players)
            {
                if (player != host && !m_RoomOf.ContainsKey(player))
                {
                    Join(player, room);
                }
            }
        }

        private void OnTryEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            TryEnterIn req = m_Server.Read<TryEnterIn>(session, body);
            if (req == null || session.Role == null)
            {
                return;
            }
            AmuseRoom room = CanEnter(session, req.m_RoomId);
            if (room == null)
            {
                return;
            }
            if (room.m_strPwd.Length > 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseRoomRequirePwd, w => w.PutUInt(room.m_nRoomID)));
                return;
            }
            Join(session, room);
        }

        private void OnEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            EnterIn req = m_Server.Read<EnterIn>(session, body);
            if (req == null || session.Role == null)
            {
                return;
            }
            AmuseRoom room = CanEnter(session, req.m_RoomId);
            if (room == null)
            {
                return;
            }
            if (room.m_strPwd != req.m_RoomPwd)
            {
                EnterFail(session, "AmuseRoom_WrongPassword");
                return;
            }
            Join(session, room);
        }

        private AmuseRoom CanEnter(Session session, uint roomId)
        {
            AmuseRoom room = m_Rooms.Find(r => r.m_nRoomID == roomId);
            if (room == null)
            {
                EnterFail(session, "AmuseRoom_NotExist");
                return null;
            }
            if (m_RoomOf.ContainsKey(session))
            {
                EnterFail(session, "AmuseRoom_AlreadyInRoom");
                return null;
            }
            if (room.m_Guests.Count >= Capacity)
            {
                EnterFail(session, "AmuseRoom_Full");
                return null;
            }
            return room;
        }

        private static void EnterFail(Session session, string error)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterAmuseRoomFail, w => w.PutString(error)));
        }

        /// <summary>
        /// The newcomer gets the whole room (MSG_S2C_CreateAmuseRoomSuc, which the client reads
        /// for entering too); the guests already in get the newcomer.
        /// </summary>
        private void Join(Session session, AmuseRoom room)
        {
            foreach (Session guest in room.m_Guests)
            {
                guest.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseEnterPlayer, w => WritePlayer(w, session, room)));
            }
            room.m_Guests.Add(session);
            m_RoomOf[session] = room;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateAmuseRoomSuc, w =>
            {
                w.PutUInt(room.m_nRoomID);
                w.PutString(room.m_strName);
                w.PutString(room.m_Host == session ? room.m_strPwd : string.Empty);
                w.PutBool(room.m_strPwd.Length > 0);
                w.PutBool(room.m_Host == session);
                w.PutByte(room.m_nScene);
                w.PutByte(Capacity);
                w.PutByte(0);
                w.PutInt((int)room.m_nTheme);
                w.PutUShort((ushort)room.m_Guests.Count);
                foreach (Session guest in room.m_Guests)
                {
                    WritePlayer(w, guest, room);
                }
                w.PutUShort(0);
            }));
        }

        /// <summary>
        /// One guest as AmusementPlayer.DoDecode reads it, with its device and pose.
        /// </summary>
        private void WritePlayer(NetWriteBuffer w, Session guest, AmuseRoom room)
        {
            byte device;
            room.m_Device.TryGetValue(guest, out device);
            int pose;
            room.m_Pose.TryGetValue(guest, out pose);
            RoleOut.PutAmusementPlayer(w, m_Server, guest.m_Account.m_Role, guest.m_Account, room.m_Host == guest, device, pose);
        }

        private void OnQuitRoom(Session session, GameMsgType msgType, byte[] body)
        {
            QuitIn req = m_Server.Read<QuitIn>(session, body);
            if (req == null)
            {
                return;
            }
            AmuseRoom room;
            if (!m_RoomOf.TryGetValue(session, out room))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitAmuseRoomFail, w => w.PutString("AmuseRoom_NotInRoom")));
                return;
            }
            byte device;
            if (room.m_Device.TryGetValue(session, out device))
            {
                uint roleID = session.m_Account.m_Role.m_nRoleID;
                SendRoom(room, ACTION_TYPE.STOP_USE_ITEM, w => { w.PutUInt(roleID); w.PutByte(device); });
            }
            room.m_Guests.Remove(session);
            room.m_Device.Remove(session);
            room.m_Pose.Remove(session);
            room.m_DeviceInvites.Remove(session);
            m_RoomOf.Remove(session);
            if (room.m_Guests.Count == 0)
            {
                m_Rooms.Remove(room);
            }
            else
            {
                if (room.m_Host == session)
                {
                    room.m_Host = room.m_Guests[0];
                }
                uint quitId = session.m_Account.m_Role.m_nRoleID;
                foreach (Session guest in room.m_Guests)
                {
                    guest.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseQuitPlayer, w =>
                    {
                        w.PutUInt(quitId);
                        w.PutUInt(room.m_Host.m_Account.m_Role.m_nRoleID);
                        w.PutString(room.m_Host == guest ? room.m_strPwd : string.Empty);
                    }));
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitAmuseRoomSuc, w =>
            {
                w.PutByte((byte)RoomQuitType.Active);
                w.PutByte((byte)req.m_HallId);
                w.PutUInt(0);
            }));
        }

        #region devices, poses and invitations

        /// <summary>
        /// A guest's action: using a device or leaving it, a pose or its end, told to the whole
        /// room; an invitation onto the inviter's device goes to the invited guest, whose answer
        /// seats them on it (or tells the inviter no).
        /// </summary>
        private void OnDoAction(Session session, GameMsgType msgType, byte[] body)
        {
            ActionIn req = m_Server.Read<ActionIn>(session, body);
            AmuseRoom room;
            if (req == null || !m_RoomOf.TryGetValue(session, out room))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DoAmusementActionFail, w => w.PutString("AmuseRoom_NotInRoom")));
                return;
            }
            uint roleID = session.m_Account.m_Role.m_nRoleID;
            switch ((ACTION_TYPE)req.m_ActionType)
            {
                case ACTION_TYPE.USE_ITEM:
                    UseDevice(room, session, req.m_ItemIndex, 0);
                    break;
                case ACTION_TYPE.STOP_USE_ITEM:
                    byte device;
                    if (room.m_Device.TryGetValue(session, out device))
                    {
                        room.m_Device.Remove(session);
                        SendRoom(room, ACTION_TYPE.STOP_USE_ITEM, w => { w.PutUInt(roleID); w.PutByte(device); });
                    }
                    break;
                case ACTION_TYPE.POSE:
                    room.m_Pose[session] = req.m_PoseAniID;
                    SendRoom(room, ACTION_TYPE.POSE, w => { w.PutUInt(roleID); w.PutInt(req.m_PoseAniID); });
                    break;
                case ACTION_TYPE.STOP_POSE:
                    room.m_Pose.Remove(session);
                    SendRoom(room, ACTION_TYPE.STOP_POSE, w => w.PutUInt(roleID));
                    break;
                case ACTION_TYPE.INVITE:
                    InviteToDevice(room, session, req.m_RoleID);
                    break;
                case ACTION_TYPE.RESPONSE:
                    AnswerDeviceInvite(room, session, req);
                    break;
            }
        }

        private void UseDevice(AmuseRoom room, Session session, byte device, byte partnerType)
        {
            uint roleID = session.m_Account.m_Role.m_nRoleID;
            room.m_Device[session] = device;
            SendRoom(room, ACTION_TYPE.USE_ITEM, w => { w.PutUInt(roleID); w.PutByte(device); w.PutByte(partnerType); });
        }

        private void InviteToDevice(AmuseRoom room, Session session, uint inviteeID)
        {
            byte device;
            Session invitee = room.m_Guests.Find(g => g.m_Account.m_Role.m_nRoleID == inviteeID);
            if (!room.m_Device.TryGetValue(session, out device) || invitee == null || room.m_Device.ContainsKey(invitee))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DoAmusementActionFail, w => w.PutString("Amusement_InviteDeviceFail")));
                return;
            }
            room.m_DeviceInvites[invitee] = session;
            Role inviter = session.m_Account.m_Role;
            invitee.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DoAmusementActionSuc, w =>
            {
                w.PutByte((byte)ACTION_TYPE.GET_REQUEST);
                w.PutUInt(inviter.m_nRoleID);
                w.PutString(inviter.m_strName);
                w.PutByte(inviter.m_nSex);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutByte(device);
                w.PutString("Amusement_DeviceInvite");
            }));
        }

        private void AnswerDeviceInvite(AmuseRoom room, Session session, ActionIn req)
        {
            Session inviter;
            byte device;
            if (!room.m_DeviceInvites.TryGetValue(session, out inviter) || inviter.m_Account.m_Role.m_nRoleID != req.m_RoleID)
            {
                return;
            }
            room.m_DeviceInvites.Remove(session);
            if (!req.m_Accept || !room.m_Device.TryGetValue(inviter, out device) || device != req.m_ItemIndex)
            {
                inviter.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DoAmusementActionFail, w => w.PutString("Amusement_RefuseDeviceInvite")));
                return;
            }
            UseDevice(room, session, device, 1);
        }

        private static void SendRoom(AmuseRoom room, ACTION_TYPE action, Action<NetWriteBuffer> write)
        {
            foreach (Session guest in room.m_Guests)
            {
                guest.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DoAmusementActionSuc, w =>
                {
                    w.PutByte((byte)action);
                    write(w);
                }));
            }
        }

        /// <summary>
        /// Invitations into the inviter's room go to each invited role online; the inviter hears
        /// they went, or that no one could be invited.
        /// </summary>
        private void OnInvitePlayer(Session session, GameMsgType msgType, byte[] body)
        {
            InvitePlayerIn req = m_Server.Read<InvitePlayerIn>(session, body);
            AmuseRoom room;
            if (req == null || !m_RoomOf.TryGetValue(session, out room))
            {
                return;
            }
            Role inviter = session.m_Account.m_Role;
            int sent = 0;
            foreach (uint roleID in req.mInviteList)
            {
                Session invitee = m_Server.SessionOfRole(roleID);
                if (invitee != null && !room.m_Guests.Contains(invitee))
                {
                    sent++;
                    invitee.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseInviteeNotice, w =>
                    {
                        w.PutUInt(room.m_nRoomID);
                        w.PutString(room.m_strName);
                        w.PutUInt(inviter.m_nRoleID);
                        w.PutString(inviter.m_strName);
                        w.PutBool(false);
                        w.PutUShort(0);
                    }));
                }
            }
            session.Send(sent > 0 ? new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseInvitePlayerSuc, w => { })
                : new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseInvitePlayerFail, w => w.PutString("Room_InviteeNotOnline")));
        }

        /// <summary>
        /// An invitation taken: the role enters the room as by its number, without its password.
        /// </summary>
        private void OnInviteResponse(Session session, GameMsgType msgType, byte[] body)
        {
            InviteResponseIn req = m_Server.Read<InviteResponseIn>(session, body);
            if (req == null || !req.m_bAccept || session.Role == null)
            {
                return;
            }
            AmuseRoom room = m_Rooms.Find(r => r.m_nRoomID == req.m_nRoomID);
            if (room == null || m_RoomOf.ContainsKey(session) || room.m_Guests.Count >= Capacity)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AmuseInviteeFail, w => w.PutString(room == null ? "AmuseRoom_NotExist" : room.m_Guests.Count >= Capacity ? "AmuseRoom_Full" : "AmuseRoom_AlreadyInRoom")));
                return;
            }
            Join(session, room);
        }

        #endregion

        /// <summary>
        /// A state graph's event in an amusement room goes to the room's other roles (or to the
        /// one named), whose copy of the graph takes it.
        /// </summary>
        private void OnPlayMakerSync(Session session, GameMsgType msgType, byte[] body)
        {
            PlayMakerSyncIn req = m_Server.Read<PlayMakerSyncIn>(session, body);
            AmuseRoom room;
            if (req == null || req.m_Location != (byte)SenceLocationType.eSenceLocationType_AmuseRoom || !m_RoomOf.TryGetValue(session, out room))
            {
                return;
            }
            foreach (Session guest in room.m_Guests)
            {
                if (guest == session || (req.m_Receiver == (byte)PlayMakerNetWorkData.ReceiverType.SpecificConsignee && guest.m_Account.m_Role.m_nRoleID != req.m_SpecificID))
                {
                    continue;
                }
                guest.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_PlayMakerBroadcast, w =>
                {
                    w.PutInt(req.m_FsmID);
                    w.PutString(req.m_EventName);
                    w.PutUShort((ushort)req.m_Params.Count);
                    foreach (KeyValuePair<string, string> param in req.m_Params)
                    {
                        w.PutString(param.Key);
                        w.PutString(param.Value);
                    }
                }));
            }
        }

        #region time egg

        public const int TimeEggRewards = 2;
        public const int TimeEggMoney = 100;

        /// <summary>
        /// What opening a time egg gives (two items and gold), doubled for a couple.
        /// </summary>
        private void OnQueryTimeEggReward(Session session, GameMsgType msgType, byte[] body)
        {
            List<PrideLor.Client.Network.RewardItemElem> rewards = new List<PrideLor.Client.Network.RewardItemElem>();
            foreach (PrideLor.Client.Data.Item.CItemInfo info in m_Items.Table)
            {
                if (rewards.Count < TimeEggRewards && info.m_nType >= ItemAnswers.FirstTableItem && info.IsExpendable())
                {
                    rewards.Add(new PrideLor.Client.Network.RewardItemElem() { m_nItemID = info.m_nType, m_nCount = 1, m_nMatune = info.m_nMatune });
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QueryTimeEggReward, w =>
            {
                ItemAnswers.WriteRewards(w, rewards);
                ItemAnswers.WriteRewards(w, rewards);
                w.PutInt(TimeEggMoney);
                w.PutInt(2 * TimeEggMoney);
            }));
        }

        /// <summary>
        /// The role's time eggs (none) and the time egg rules, on entering the world.
        /// </summary>
        private void SendTimeEggs(Session session, Account account)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, w =>
            {
                w.PutUShort(0);
                w.PutString("Time egg");
                w.PutString("Make a time egg with a friend on the time egg device; open it together when its time is up.");
            }));
        }

        #endregion

        #region the requests as the server reads them

        public class ActionIn : GameMsg_C2S_DoAmusementAction
        {
            public byte m_ItemIndex;
            public uint m_RoleID;
            public bool m_Accept;
            public int m_PoseAniID;

            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_ActionType = DataIn.GetByte();
                switch ((ACTION_TYPE)m_ActionType)
                {
                    case ACTION_TYPE.USE_ITEM:
                        m_ItemIndex = DataIn.GetByte();
                        break;
                    case ACTION_TYPE.INVITE:
                        m_RoleID = DataIn.GetUInt();
                        break;
                    case ACTION_TYPE.RESPONSE:
                        m_Accept = DataIn.GetBool();
                        m_RoleID = DataIn.GetUInt();
                        m_ItemIndex = DataIn.GetByte();
                        break;
                    case ACTION_TYPE.POSE:
                        m_PoseAniID = DataIn.GetInt();
                        break;
                }
                return true;
            }
        }

        public class InvitePlayerIn : GameMsg_C2S_InviteAmusementPlayer
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    mInviteList.Add(DataIn.GetUInt());
                }
                return true;
            }
        }

        public class InviteResponseIn : GameMsg_C2S_AmusementInviteResponse
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_bAccept = DataIn.GetBool();
                m_nRoomID = DataIn.GetUInt();
                return true;
            }
        }

        /// <summary>
        /// PlayMakerNetWorkData.DoEncode's layout.
        /// </summary>
        public class PlayMakerSyncIn : GameMsg_C2S_PlayMakerSync
        {
            public byte m_Location;
            public byte m_Receiver;
            public uint m_SpecificID;
            public int m_FsmID;
            public string m_EventName = string.Empty;
            public List<KeyValuePair<string, string>> m_Params = new List<KeyValuePair<string, string>>();

            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_Location = DataIn.GetByte();
                DataIn.GetInt();
                m_Receiver = DataIn.GetByte();
                m_SpecificID = DataIn.GetUInt();
                m_FsmID = DataIn.GetInt();
                m_EventName = DataIn.GetPerfixString();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_Params.Add(new KeyValuePair<string, string>(DataIn.GetPerfixString(), DataIn.GetPerfixString()));
                }
                return true;
            }
        }

        public class RoomListIn : GameMsg_C2S_RequestAmusementRoomList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RequestPage = DataIn.GetUShort();
                return true;
            }
        }

        public class CreateRoomIn : GameMsg_C2S_RequestCreateAmusementRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_SceneID = DataIn.GetByte();
                m_TitleID = DataIn.GetByte();
                m_RoomName = DataIn.GetPerfixString();
                m_Password = DataIn.GetPerfixString();
                return true;
            }
        }

        public class TryEnterIn : GameMsg_C2S_TryEnterAmusementRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoomId = DataIn.GetUInt();
                return true;
            }
        }

        public class EnterIn : GameMsg_C2S_RequestEnterAmusementRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoomId = DataIn.GetUInt();
                m_RoomPwd = DataIn.GetPerfixString();
                return true;
            }
        }

        public class QuitIn : GameMsg_C2S_QuitAmusementRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_HallId = (RoomQuitToOther)DataIn.GetByte();
                return true;
            }
        }

        #endregion
    }
}
