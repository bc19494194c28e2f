// Stand-in for the game server's studio requests: own studio info, create / enter a studio, invitations, the
// members' states, leaving, kicking and closing.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;

namespace GameServer
{
    /// <summary>
    /// One studio per role (its theme, the time it was opened, its members, the host first). The
    /// host invites roles in the world; an invited role that accepts joins while the theme's player
    /// count (studio.bytes) allows. The host starts and stops the group dance, guests tell whether
    /// they are ready; each change is told to the other members.
    /// </summary>
    public class ShowAnswers
    {
        public const int StudioSeconds = 24 * 3600;
        public const byte TryEnterNoStudio = 1;

        private class Member
        {
            public Role m_Role;
            public byte m_nState;
        }

        private class Studio
        {
            public uint m_nID;
            public byte m_nTheme;
            public DateTime m_Opened;
            public byte m_nState = (byte)StudioState.Free;
            public byte m_nCurtain;
            public List<Member> m_Members = new List<Member>();
            public HashSet<uint> m_Invited = new HashSet<uint>();
        }

        private readonly GameServer m_Server;
        private readonly object m_Lock = new object();
        private readonly Dictionary<uint, Studio> m_StudioOf = new Dictionary<uint, Studio>();
        private readonly Dictionary<byte, byte> m_MaxPlayers = new Dictionary<byte, byte>();
        private uint m_nNextStudioID = 1;

        public ShowAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ShowAnswers Attach(GameServer server)
        {
            ShowAnswers show = new ShowAnswers(server);
            show.LoadThemes(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "StreamingAssets", "StaticData", "studio.bytes"));
            server.Register(GameMsgType.MSG_C2S_GetMyStudioInfo, show.OnGetMyStudioInfo);
            server.Register(GameMsgType.MSG_C2S_CreateStudio, show.OnCreateStudio);
            server.Register(GameMsgType.MSG_C2S_TryEnterMyStudio, show.OnTryEnterMyStudio);
            server.Register(GameMsgType.MSG_C2S_InviteStudioPlayer, show.OnInvite);
            server.Register(GameMsgType.MSG_C2S_InviteeStudioResponse, show.OnInviteeResponse);
            server.Register(GameMsgType.MSG_C2S_QuitStudio, show.OnQuit);
            server.Register(GameMsgType.MSG_C2S_StudioKickOutPlayer, show.OnKick);
            server.Register(GameMsgType.MSG_C2S_CloseStudio, show.OnClose);
            server.Register(GameMsgType.MSG_C2S_ChangeStudioState, show.OnChangeState);
            server.Register(GameMsgType.MSG_C2S_StudioChangePlayerState, show.OnChangePlayerState);
            server.Register(GameMsgType.MSG_C2S_ChangeCurtain, show.OnChangeCurtain);
            server.Register(GameMsgType.MSG_C2S_ChangeMovement, show.OnChangeMovement);
            return show;
        }

        /// <summary>
        /// Each theme's player count, from the studio table the client reads.
        /// </summary>
        private void LoadThemes(string path)
        {
            XQFileStream file = new XQFileStream();
            if (!System.IO.File.Exists(path) || !file.Open(System.IO.File.ReadAllBytes(path)))
            {
                return;
            }
            PrideLor.Client.Data.Studio.CStudioInfoManager themes = new PrideLor.Client.Data.Studio.CStudioInfoManager();
            themes.LoadStudioInfo(file);
            for (byte theme = 1; theme < (byte)StudioType.Max; theme++)
            {
                PrideLor.Client.Data.Studio.CStudioThemeInfo info = themes.GetThemeInfoByID(theme);
                if (info != null)
                {
                    m_MaxPlayers[theme] = info.m_MaxPlayerCount;
                }
            }
        }

        private Studio OwnStudio(Role role)
        {
            Studio studio;
            if (role == null || !m_StudioOf.TryGetValue(role.m_nRoleID, out studio))
            {
                return null;
            }
            if (Left(studio) <= 0)
            {
                m_StudioOf.Remove(role.m_nRoleID);
                return null;
            }
            return studio;
        }

        /// <summary>
        /// The studio the role is in, and its place there.
        /// </summary>
        private Studio StudioIn(Role role, out Member member)
        {
            member = null;
            if (role != null)
            {
                foreach (Studio studio in m_StudioOf.Values)
                {
                    member = studio.m_Members.Find(m => m.m_Role == role);
                    if (member != null)
                    {
                        return studio;
                    }
                }
            }
            return null;
        }

        private static int Left(Studio studio)
        {
            return StudioSeconds - (int)(DateTime.UtcNow - studio.m_Opened).TotalSeconds;
        }

        private void Send(Role role, GameMsgType msgType, Action<NetWriteBuffer> write)
        {
            m_Server.SendToRole(role.m_nRoleID, new GameServer.BodyOut(msgType, write));
        }

        private void SendOthers(Studio studio, Role but, GameMsgType msgType, Action<NetWriteBuffer> write)
        {
            m_Server.SendToRoles(studio.m_Members.ConvertAll(m => m.m_Role.m_nRoleID), but != null ? but.m_nRoleID : 0, new GameServer.BodyOut(msgType, write));
        }

        private void OnGetMyStudioInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_GetMyStudioInfo>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Studio studio = OwnStudio(session.Role);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, w =>
                {
                    w.PutUInt(studio != null ? studio.m_nID : 0);
                    w.PutByte(studio != null ? studio.m_nTheme : (byte)0);
                    w.PutInt(studio != null ? Left(studio) : 0);
                }));
            }
        }

        private void OnCreateStudio(Session session, GameMsgType msgType, byte[] body)
        {
            CreateIn req = m_Server.Read<CreateIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Studio studio = OwnStudio(role);
                if (studio == null)
                {
                    studio = new Studio();
                    studio.m_nID = m_nNextStudioID++;
                    studio.m_nTheme = req.m_nStudioType;
                    studio.m_Opened = DateTime.UtcNow;
                    m_StudioOf[role.m_nRoleID] = studio;
                }
                Enter(studio, role);
            }
        }

        private void OnTryEnterMyStudio(Session session, GameMsgType msgType, byte[] body)
        {
            TryEnterIn req = m_Server.Read<TryEnterIn>(session, body);
            if (req == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Studio studio = OwnStudio(session.Role);
                if (studio == null || studio.m_nTheme != req.m_StudioType)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TryEnterMyStudioFail, w => w.PutByte(TryEnterNoStudio)));
                    return;
                }
                Enter(studio, session.Role);
            }
        }

        /// <summary>
        /// The host invites roles in the world, each told once; a full studio invites no one.
        /// </summary>
        private void OnInvite(Session session, GameMsgType msgType, byte[] body)
        {
            InviteIn req = m_Server.Read<InviteIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                InviteStudioError error = InviteStudioError.Success;
                if (studio == null)
                {
                    error = InviteStudioError.NotInRoom;
                }
                else if (studio.m_Members[0] != me)
                {
                    error = InviteStudioError.NotHost;
                }
                else if (studio.m_Members.Count >= MaxPlayers(studio))
                {
                    error = InviteStudioError.TooMany;
                }
                else if (req.mInviteList.Contains(role.m_nRoleID))
                {
                    error = InviteStudioError.InviteSelf;
                }
                if (error != InviteStudioError.Success)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteStudioPlayerFail, w => w.PutByte((byte)error)));
                    return;
                }
                foreach (uint roleID in req.mInviteList)
                {
                    Session invitee = m_Server.SessionOfRole(roleID);
                    if (invitee != null && studio.m_Invited.Add(roleID))
                    {
                        invitee.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteeStudioNotice, w =>
                        {
                            w.PutUInt(studio.m_nID);
                            w.PutByte(studio.m_nTheme);
                            w.PutUInt(role.m_nRoleID);
                            w.PutString(role.m_strName);
                        }));
                    }
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteStudioPlayerSuc, w => { }));
            }
        }

        private byte MaxPlayers(Studio studio)
        {
            byte max;
            return m_MaxPlayers.TryGetValue(studio.m_nTheme, out max) ? max : (byte)1;
        }

        /// <summary>
        /// An invited role that accepts enters the studio; the members see it come in.
        /// </summary>
        private void OnInviteeResponse(Session session, GameMsgType msgType, byte[] body)
        {
            InviteeResponseIn req = m_Server.Read<InviteeResponseIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Studio studio = null;
                foreach (Studio s in m_StudioOf.Values)
                {
                    if (s.m_nID == req.m_nRoomID)
                    {
                        studio = s;
                    }
                }
                StudioInviteeResponseError error = StudioInviteeResponseError.Success;
                if (studio == null || studio.m_Members.Count == 0)
                {
                    error = StudioInviteeResponseError.NoPhotoRoom;
                }
                else if (!studio.m_Invited.Remove(role.m_nRoleID))
                {
                    error = StudioInviteeResponseError.NoInvitation;
                }
                else if (!req.m_bAccept)
                {
                    return;
                }
                else if (studio.m_Members.Count >= MaxPlayers(studio))
                {
                    error = StudioInviteeResponseError.RoomFull;
                }
                if (error != StudioInviteeResponseError.Success)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteeStudioResponseFail, w => w.PutByte((byte)error)));
                    return;
                }
                Enter(studio, role);
            }
        }

        private void OnQuit(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_QuitStudio>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(session.Role, out me);
                if (studio == null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitStudioFail, w => w.PutByte(1)));
                    return;
                }
                Leave(studio, me, 0);
            }
        }

        /// <summary>
        /// The member leaves: it hears who made it leave (0: itself), the others who left.
        /// </summary>
        private void Leave(Studio studio, Member member, uint byRoleID)
        {
            studio.m_Members.Remove(member);
            Send(member.m_Role, GameMsgType.MSG_S2C_QuitStudioSuc, w => w.PutUInt(byRoleID));
            SendOthers(studio, null, GameMsgType.MSG_S2C_QuitStudioPlayer, w => w.PutUInt(member.m_Role.m_nRoleID));
        }

        /// <summary>
        /// The host puts a guest out: the host hears it was done, the guest who did it, and everyone
        /// left in the studio (the host too) who left.
        /// </summary>
        private void OnKick(Session session, GameMsgType msgType, byte[] body)
        {
            KickIn req = m_Server.Read<KickIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                Member kicked = studio != null ? studio.m_Members.Find(m => m.m_Role.m_nRoleID == req.m_PlayerRoleId) : null;
                if (studio == null || studio.m_Members[0] != me || kicked == null || kicked == me)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StudioKickOutPlayerFail, w => w.PutByte((byte)KickStudioPlayerError.NotHost)));
                    return;
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc, w => w.PutUInt(req.m_PlayerRoleId)));
                Leave(studio, kicked, role.m_nRoleID);
            }
        }

        /// <summary>
        /// The host closes its studio: every member is told and leaves.
        /// </summary>
        private void OnClose(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_CloseStudio>(session, body) == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Role role = session.Role;
                Studio studio = OwnStudio(role);
                if (studio == null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CloseStudioFail, w => w.PutByte(1)));
                    return;
                }
                m_StudioOf.Remove(role.m_nRoleID);
                SendOthers(studio, null, GameMsgType.MSG_S2C_StudioClosedNotification, w => w.PutByte((byte)StudioCloseType.HostClose));
                studio.m_Members.Clear();
            }
        }

        /// <summary>
        /// The host starts (Ready) or stops (Free) the group dance.
        /// </summary>
        private void OnChangeState(Session session, GameMsgType msgType, byte[] body)
        {
            StateIn req = m_Server.Read<StateIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                if (studio == null || studio.m_Members[0] != me)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeStudioStateFail, w => w.PutByte(1)));
                    return;
                }
                studio.m_nState = req.m_StudioState;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeStudioStateSuc, w => w.PutByte(studio.m_nState)));
                SendOthers(studio, role, GameMsgType.MSG_S2C_NotifyChangeStudioState, w => w.PutByte(studio.m_nState));
            }
        }

        private void OnChangePlayerState(Session session, GameMsgType msgType, byte[] body)
        {
            PlayerStateIn req = m_Server.Read<PlayerStateIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                if (studio == null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, w => w.PutByte(1)));
                    return;
                }
                me.m_nState = req.m_State;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, w => w.PutByte(me.m_nState)));
                SendOthers(studio, role, GameMsgType.MSG_S2C_NotifyStudioPlayerState, w => { w.PutUInt(role.m_nRoleID); w.PutByte(me.m_nState); });
            }
        }

        private void OnChangeCurtain(Session session, GameMsgType msgType, byte[] body)
        {
            CurtainIn req = m_Server.Read<CurtainIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                if (studio == null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeCurtainFail, w => w.PutByte(1)));
                    return;
                }
                studio.m_nCurtain = (byte)req.m_CurtainIndex;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeCurtainSuc, w => w.PutByte(studio.m_nCurtain)));
                SendOthers(studio, role, GameMsgType.MSG_S2C_NotifyChangeCurtain, w => w.PutByte(studio.m_nCurtain));
            }
        }

        private void OnChangeMovement(Session session, GameMsgType msgType, byte[] body)
        {
            MovementIn req = m_Server.Read<MovementIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            lock (m_Lock)
            {
                Member me;
                Studio studio = StudioIn(role, out me);
                if (studio == null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeMovementFail, w => w.PutByte(1)));
                    return;
                }
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeMovementSuc, w => w.PutByte(req.m_bMovementID)));
                SendOthers(studio, role, GameMsgType.MSG_S2C_NotifyChangeMovement, w => w.PutByte(req.m_bMovementID));
            }
        }

        /// <summary>
        /// The role enters the studio (the owner as host, first): it gets the studio with every
        /// member, the members already in see it come in. No backgrounds or group actions owned
        /// yet, no NPCs.
        /// </summary>
        private void Enter(Studio studio, Role role)
        {
            Member member = studio.m_Members.Find(m => m.m_Role == role);
            if (member == null)
            {
                member = new Member() { m_Role = role };
                if (m_StudioOf.ContainsKey(role.m_nRoleID) && m_StudioOf[role.m_nRoleID] == studio)
                {
                    studio.m_Members.Insert(0, member);
                }
                else
                {
                    studio.m_Members.Add(member);
                }
                SendOthers(studio, role, GameMsgType.MSG_S2C_EnterStudioPlayer, w => PutPlayer(w, studio, member));
            }
            Role owner = studio.m_Members[0].m_Role;
            Send(role, GameMsgType.MSG_S2C_EnterStudioSuc, w =>
            {
                w.PutUInt(studio.m_nID);
                w.PutString(owner.m_strName);
                w.PutByte(studio.m_nTheme);
                w.PutInt(Left(studio));
                w.PutUShort(studio.m_nCurtain);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort((ushort)studio.m_Members.Count);
                foreach (Member m in studio.m_Members)
                {
                    PutPlayer(w, studio, m);
                }
                w.PutUShort(0);
            });
        }

        /// <summary>
        /// A member as StudioMsgPlayer reads it: no dance group, VIP, transform, pet or medals.
        /// </summary>
        private void PutPlayer(NetWriteBuffer w, Studio studio, Member member)
        {
            Role role = member.m_Role;
            Account account = m_Server.AccountOfRole(role.m_nRoleID);
            RoleOut.PutHead(w, role);
            w.PutBool(studio.m_Members[0] == member);
            w.PutByte(member.m_nState);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutUShort(0);
            RoleOut.PutLooks(w, m_Server, account);
            w.PutUShort(0);
        }

        #region the studio requests as the server reads them

        public class CreateIn : GameMsg_C2S_CreateStudio
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nStudioType = DataIn.GetByte();
                return true;
            }
        }

        public class TryEnterIn : GameMsg_C2S_TryEnterMyStudio
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_StudioType = DataIn.GetByte();
                return true;
            }
        }

        public class InviteIn : GameMsg_C2S_InviteStudioPlayer
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    mInviteList.Add(DataIn.GetUInt());
                }
                mInviteType = DataIn.GetByte();
                return true;
            }
        }

        public class InviteeResponseIn : GameMsg_C2S_InviteeStudioResponse
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_bAccept = DataIn.GetBool();
                m_nRoomID = DataIn.GetUInt();
                return true;
            }
        }

        public class KickIn : GameMsg_C2S_StudioKickOutPlayer
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_PlayerRoleId = DataIn.GetUInt();
                return true;
            }
        }

        public class StateIn : GameMsg_C2S_StudioChangeState
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_StudioState = DataIn.GetByte();
                return true;
            }
        }

        public class PlayerStateIn : GameMsg_C2S_StudioChangePlayerState
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_State = DataIn.GetByte();
                return true;
            }
        }

        public class CurtainIn : GameMsg_C2S_ChangeCurtain
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_CurtainIndex = (ushort)DataIn.GetUInt();
                return true;
            }
        }

        public class MovementIn : GameMsg_C2S_ChangeMovement
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_bMovementID = DataIn.GetByte();
                return true;
            }
        }

        #endregion
    }
}
