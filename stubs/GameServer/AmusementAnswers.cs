// Stand-in for the game server's amusement park: the room list, creating, entering and leaving an amusement room.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

namespace GameServer
{
    /// <summary>
    /// The amusement rooms of the run. The creator is the host; a room with a password asks for it
    /// on entering; the last one out closes the room, and when the host leaves the next guest hosts.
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
            public Session m_Host;
            public List<Session> m_Guests = new List<Session>();
        }

        private readonly GameServer m_Server;
        private readonly List<AmuseRoom> m_Rooms = new List<AmuseRoom>();
        private readonly Dictionary<Session, AmuseRoom> m_RoomOf = new Dictionary<Session, AmuseRoom>();
        private uint m_nNextRoomID = 1;

        public AmusementAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static AmusementAnswers Attach(GameServer server)
        {
            AmusementAnswers amuse = new AmusementAnswers(server);
            server.Register(GameMsgType.MSG_C2S_GetAmuseRoomList, amuse.OnGetRoomList);
            server.Register(GameMsgType.MSG_C2S_CreateAmuseRoom, amuse.OnCreateRoom);
            server.Register(GameMsgType.MSG_C2S_TryEnterAmuseRoom, amuse.OnTryEnterRoom);
            server.Register(GameMsgType.MSG_C2S_EnterAmuseRoom, amuse.OnEnterRoom);
            server.Register(GameMsgType.MSG_C2S_QuitAmuseRoom, amuse.OnQuitRoom);
            return amuse;
        }

        private static bool HasRole(Session session)
        {
            return session.m_Account != null && session.m_Account.m_Role != null;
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
            if (req == null || !HasRole(session))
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

        private void OnTryEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            TryEnterIn req = m_Server.Read<TryEnterIn>(session, body);
            if (req == null || !HasRole(session))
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
            if (req == null || !HasRole(session))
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
                w.PutInt(0);
                w.PutUShort((ushort)room.m_Guests.Count);
                foreach (Session guest in room.m_Guests)
                {
                    WritePlayer(w, guest, room);
                }
                w.PutUShort(0);
            }));
        }

        /// <summary>
        /// One guest as AmusementPlayer.DoDecode reads it: at the origin, with the role's item
        /// packet and no genes, pet, device, pose or vehicle.
        /// </summary>
        private void WritePlayer(NetWriteBuffer w, Session guest, AmuseRoom room)
        {
            Role role = guest.m_Account.m_Role;
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutByte(role.m_nSex);
            w.PutByte(role.m_nSkin);
            w.PutString(string.Empty);
            w.PutByte(0);
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutBool(room.m_Host == guest);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte(0);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutUShort(0);
            w.PutFixLenBytes(m_Server.ItemPacketWriter != null ? m_Server.ItemPacketWriter(guest.m_Account) : new byte[2]);
            w.PutFixLenBytes(new byte[2]);
            w.PutBool(false);
            w.PutInt(0);
            w.PutInt(0);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(0);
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
            room.m_Guests.Remove(session);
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

        #region the requests as the server reads them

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
