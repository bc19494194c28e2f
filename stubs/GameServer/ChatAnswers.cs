// Stand-in for the game server's chat: a line said on a public channel goes to every role that hears it, a whisper to its receiver; a dance group's last lines are kept for its members.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;

namespace GameServer
{
    /// <summary>
    /// Public chat: a line on the current or world channel reaches every role in the sender's
    /// line, a line on the global channel every role in the world, a dance group line every
    /// member of the sender's group (see GroupOf), the sender included each time, as the client's
    /// GameMsg_S2C_Chat reads it. A whisper reaches its receiver when online and comes back to the
    /// sender (GameMsg_S2C_Chat_Private2Self, failed when the receiver is offline); the two become
    /// each other's chat mates. The last lines of each dance group's channel are kept and sent
    /// again to a member who asks for them on entering the world.
    /// </summary>
    public class ChatAnswers
    {
        private readonly GameServer m_Server;

        /// <summary>
        /// The dance group a role belongs to (0: none); null: no dance groups.
        /// </summary>
        public Func<uint, uint> GroupOf;

        public const byte WhisperFailed = 1;
        public const int GroupHistoryLines = 20;

        /// <summary>
        /// The last lines said on each dance group's channel (by group id), oldest first, with their senders.
        /// </summary>
        private readonly Dictionary<uint, List<KeyValuePair<Role, ChatIn>>> m_GroupLines = new Dictionary<uint, List<KeyValuePair<Role, ChatIn>>>();

        private readonly FriendAnswers m_Friends;

        public ChatAnswers(GameServer server, FriendAnswers friends)
        {
            m_Server = server;
            m_Friends = friends;
        }

        public static ChatAnswers Attach(GameServer server, Func<uint, uint> groupOf, FriendAnswers friends)
        {
            ChatAnswers chat = new ChatAnswers(server, friends) { GroupOf = groupOf };
            server.Register(GameMsgType.MSG_C2S_CHAT, chat.OnChat);
            server.Register(GameMsgType.MSG_C2S_GroupDanceChatHistory, chat.OnGroupHistory);
            return chat;
        }

        private void OnChat(Session session, GameMsgType msgType, byte[] body)
        {
            ChatIn req = m_Server.Read<ChatIn>(session, body);
            Role sender = session.Role;
            if (req == null || sender == null || req.m_strText.Length == 0)
            {
                return;
            }
            ChatChannel channel = (ChatChannel)req.m_nChannel;
            if (channel == ChatChannel.Private)
            {
                OnWhisper(session, sender, req);
                return;
            }
            uint group = GroupOf != null ? GroupOf(sender.m_nRoleID) : 0;
            if (channel == ChatChannel.DanceGroup && group != 0)
            {
                KeepGroupLine(group, sender, req);
            }
            foreach (Session other in m_Server.Sessions)
            {
                Role role = other.Role;
                if (role == null)
                {
                    continue;
                }
                bool hears;
                switch (channel)
                {
                    case ChatChannel.Current:
                    case ChatChannel.World:
                        hears = role.m_nLineID == sender.m_nLineID;
                        break;
                    case ChatChannel.Global:
                        hears = true;
                        break;
                    case ChatChannel.DanceGroup:
                        hears = group != 0 && GroupOf(role.m_nRoleID) == group;
                        break;
                    default:
                        hears = false;
                        break;
                }
                if (hears)
                {
                    SendLine(other, sender, channel, req);
                }
            }
        }

        private void KeepGroupLine(uint group, Role sender, ChatIn req)
        {
            List<KeyValuePair<Role, ChatIn>> lines;
            if (!m_GroupLines.TryGetValue(group, out lines))
            {
                lines = m_GroupLines[group] = new List<KeyValuePair<Role, ChatIn>>();
            }
            lines.Add(new KeyValuePair<Role, ChatIn>(sender, req));
            if (lines.Count > GroupHistoryLines)
            {
                lines.RemoveAt(0);
            }
        }

        /// <summary>
        /// The role's dance group's kept lines, each as the line was heard on the group's channel.
        /// </summary>
        private void OnGroupHistory(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_GroupDanceChatHistory>(session, body) == null || role == null || GroupOf == null)
            {
                return;
            }
            List<KeyValuePair<Role, ChatIn>> lines;
            if (m_GroupLines.TryGetValue(GroupOf(role.m_nRoleID), out lines))
            {
                foreach (KeyValuePair<Role, ChatIn> line in lines)
                {
                    SendLine(session, line.Key, ChatChannel.DanceGroup, line.Value);
                }
            }
        }

        private static bool IsVoice(ChatIn req)
        {
            return (req.m_nFlag & (byte)ChatRequestFlag.CHAT_REQUEST_ISVOICE) != 0;
        }

        private static void SendLine(Session to, Role sender, ChatChannel channel, ChatIn req)
        {
            to.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CHAT, w =>
            {
                w.PutString(sender.m_strName);
                w.PutUInt(sender.m_nRoleID);
                w.PutByte(sender.m_nSex);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutShort(0);
                w.PutByte((byte)channel);
                w.PutString(req.m_strText);
                w.PutByte((byte)(IsVoice(req) ? ChatReceiveFlag.CHAT_RECEIVE_ISVOICE : ChatReceiveFlag.CHAT_RECEIVE_NONE));
            }));
        }

        private void OnWhisper(Session session, Role sender, ChatIn req)
        {
            Role receiver = m_Friends.GetRole(req.m_nReceiverRoleID);
            Session other = receiver != null && receiver.m_nRoleID != sender.m_nRoleID ? m_Friends.SessionOf(receiver.m_nRoleID) : null;
            if (other != null)
            {
                SendLine(other, sender, ChatChannel.Private, req);
                m_Friends.AddChatMates(sender.m_nRoleID, receiver.m_nRoleID);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, w =>
            {
                w.PutByte(other != null ? (byte)ChatPrivate2SelfRes.Success : WhisperFailed);
                w.PutString(receiver != null ? receiver.m_strName : string.Empty);
                w.PutUInt(req.m_nReceiverRoleID);
                w.PutByte(receiver != null ? receiver.m_nSex : (byte)0);
                w.PutBool(false);
                w.PutShort(0);
                w.PutShort(0);
                w.PutString(req.m_strText);
                w.PutBool(IsVoice(req));
            }));
        }

        /// <summary>
        /// The chat request as the server reads it: receiver, channel, text, flags.
        /// </summary>
        public class ChatIn : GameMsg_C2S_Chat
        {
            public byte m_nFlag;

            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nReceiverRoleID = DataIn.GetUInt();
                m_nChannel = DataIn.GetByte();
                m_strText = DataIn.GetPerfixString();
                m_nFlag = DataIn.GetByte();
                return true;
            }
        }
    }
}
