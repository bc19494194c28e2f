// Stand-in for the game server's studio requests: own studio info, create / enter a studio.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;

namespace GameServer
{
    /// <summary>
    /// One studio per role (its theme and the time it was opened), entered alone.
    /// </summary>
    public class ShowAnswers
    {
        public const int StudioSeconds = 24 * 3600;
        public const byte TryEnterNoStudio = 1;

        private class Studio
        {
            public uint m_nID;
            public byte m_nTheme;
            public DateTime m_Opened;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, Studio> m_StudioOf = new Dictionary<uint, Studio>();
        private uint m_nNextStudioID = 1;

        public ShowAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ShowAnswers Attach(GameServer server)
        {
            ShowAnswers show = new ShowAnswers(server);
            server.Register(GameMsgType.MSG_C2S_GetMyStudioInfo, show.OnGetMyStudioInfo);
            server.Register(GameMsgType.MSG_C2S_CreateStudio, show.OnCreateStudio);
            server.Register(GameMsgType.MSG_C2S_TryEnterMyStudio, show.OnTryEnterMyStudio);
            return show;
        }

        private Studio StudioOf(Session session)
        {
            Studio studio;
            if (session.m_Account == null || session.m_Account.m_Role == null
                || !m_StudioOf.TryGetValue(session.m_Account.m_Role.m_nRoleID, out studio))
            {
                return null;
            }
            int left = StudioSeconds - (int)(DateTime.UtcNow - studio.m_Opened).TotalSeconds;
            if (left <= 0)
            {
                m_StudioOf.Remove(session.m_Account.m_Role.m_nRoleID);
                return null;
            }
            return studio;
        }

        private static int Left(Studio studio)
        {
            return StudioSeconds - (int)(DateTime.UtcNow - studio.m_Opened).TotalSeconds;
        }

        private void OnGetMyStudioInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_GetMyStudioInfo>(session, body) == null)
            {
                return;
            }
            Studio studio = StudioOf(session);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, w =>
            {
                w.PutUInt(studio != null ? studio.m_nID : 0);
                w.PutByte(studio != null ? studio.m_nTheme : (byte)0);
                w.PutInt(studio != null ? Left(studio) : 0);
            }));
        }

        private void OnCreateStudio(Session session, GameMsgType msgType, byte[] body)
        {
            CreateIn req = m_Server.Read<CreateIn>(session, body);
            if (req == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Studio studio = StudioOf(session);
            if (studio == null)
            {
                studio = new Studio();
                studio.m_nID = m_nNextStudioID++;
                studio.m_nTheme = req.m_nStudioType;
                studio.m_Opened = DateTime.UtcNow;
                m_StudioOf[session.m_Account.m_Role.m_nRoleID] = studio;
            }
            Enter(session, studio);
        }

        private void OnTryEnterMyStudio(Session session, GameMsgType msgType, byte[] body)
        {
            TryEnterIn req = m_Server.Read<TryEnterIn>(session, body);
            if (req == null)
            {
                return;
            }
            Studio studio = StudioOf(session);
            if (studio == null || studio.m_nTheme != req.m_StudioType)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TryEnterMyStudioFail, w => w.PutByte(TryEnterNoStudio)));
                return;
            }
            Enter(session, studio);
        }

        /// <summary>
        /// The owner enters alone as host: no backgrounds or group actions owned yet, no NPCs.
        /// </summary>
        private void Enter(Session session, Studio studio)
        {
            Role role = session.m_Account.m_Role;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterStudioSuc, w =>
            {
                w.PutUInt(studio.m_nID);
                w.PutString(role.m_strName);
                w.PutByte(studio.m_nTheme);
                w.PutInt(Left(studio));
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(1);
                w.PutUInt(role.m_nRoleID);
                w.PutString(role.m_strName);
                w.PutByte(role.m_nSex);
                w.PutByte(role.m_nSkin);
                w.PutString(string.Empty);
                w.PutByte(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutBool(true);
                w.PutByte(0);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutFixLenBytes(m_Server.ItemPacketWriter != null ? m_Server.ItemPacketWriter(session.m_Account) : new byte[2]);
                w.PutFixLenBytes(new byte[2]);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutUShort(0);
            }));
        }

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
    }
}
