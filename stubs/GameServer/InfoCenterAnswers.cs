// Stand-in for the game server's info centre: the news that the message box's news tab lists.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.MsgBox;

namespace GameServer
{
    /// <summary>
    /// The news published in this run (GameServer.PublishNews, by the operator), in the message
    /// box's news (Sns) group. A role gets the news keys with its role data ("Notification") and
    /// each new one as it is published; the message box asks for the contents of the keys it shows.
    /// </summary>
    public class InfoCenterAnswers
    {
        public const byte ChangeAdd = 0;

        private readonly GameServer m_Server;
        private readonly List<InfoCenterTranFull> m_News = new List<InfoCenterTranFull>();
        private uint m_nNextID = 0;

        public InfoCenterAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static InfoCenterAnswers Attach(GameServer server)
        {
            InfoCenterAnswers info = new InfoCenterAnswers(server);
            server.RolePacketWriters.Add(info.WriteKeys);
            server.PublishNews = info.Publish;
            server.Register(GameMsgType.Msg_C2S_InfoCenterGetIDRes, info.OnGetIDRes);
            return info;
        }

        private static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// MsgKeyInfo's layout: id, seconds since it was published, group, type, read.
        /// </summary>
        private void WriteKeys(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutUShort((ushort)m_News.Count);
            foreach (InfoCenterTranFull news in m_News)
            {
                w.PutUInt(news.m_id);
                w.PutUInt(Now() - news.m_updateTime);
                w.PutByte(news.m_group);
                w.PutByte(news.m_type);
                w.PutBool(false);
            }
            msg.m_Packets["Notification"] = w.ToArray();
        }

        private void Publish(string title, string text)
        {
            InfoCenterTranFull news = new InfoCenterTranFull() { m_id = ++m_nNextID, m_updateTime = Now(), m_group = (byte)MsgInfoType.Sns, m_strTitle = title, m_strContext = text };
            m_News.Add(news);
            foreach (Session session in m_Server.Sessions)
            {
                if (session.Role != null)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.Msg_S2C_InfoCenterNotification, w =>
                    {
                        w.PutByte(ChangeAdd);
                        w.PutUInt(news.m_id);
                        w.PutByte(news.m_type);
                        w.PutUInt(0);
                        w.PutByte(news.m_group);
                    }));
                }
            }
        }

        /// <summary>
        /// The contents of the asked ids; an id that is not published answers MissID alone.
        /// </summary>
        private void OnGetIDRes(Session session, GameMsgType msgType, byte[] body)
        {
            GetIDsIn req = m_Server.Read<GetIDsIn>(session, body);
            if (req == null)
            {
                return;
            }
            List<InfoCenterTranFull> found = m_News.FindAll(n => req.m_listIDs.Contains(n.m_id));
            session.Send(new GameServer.BodyOut(GameMsgType.Msg_S2C_InfoCenterGetIDRes, w =>
            {
                if (found.Count < req.m_listIDs.Count)
                {
                    w.PutByte((byte)EInfoCenterErr.EInfoCenter_MissID);
                    return;
                }
                w.PutByte((byte)EInfoCenterErr.EInfoCenter_OK);
                w.PutUShort((ushort)found.Count);
                foreach (InfoCenterTranFull news in found)
                {
                    w.PutUInt(news.m_id);
                    w.PutUInt(news.m_updateTime);
                    w.PutByte(news.m_group);
                    w.PutString(news.m_icon);
                    w.PutByte(news.m_type);
                    w.PutString(news.m_strTitle);
                    w.PutString(news.m_strContext);
                    w.PutString(news.m_strHref);
                }
            }));
        }

        public class GetIDsIn : GameMsg_C2S_InfoCenterGetIDRes
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_listIDs.Add(DataIn.GetUInt());
                }
                return true;
            }
        }
    }
}
