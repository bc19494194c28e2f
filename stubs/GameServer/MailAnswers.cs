// Stand-in for the game server's mail: the mailbox, reading, writing to another role, system mail with items and taking them, deleting and the stranger-mail setting.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;

namespace GameServer
{
    /// <summary>
    /// Each role's mailbox, newest first, at most MaxMails. A mail goes to the role named by id
    /// or, without an id, by name; a receiver online hears of it at once and every role hears
    /// its unread count on entering the world. A role that refuses mail from strangers gets
    /// mail only from its friends. Items come only in system mail (sender id 0, see
    /// GameServer.SystemMail); taking them puts them in the bag. A delete is answered with the
    /// mailbox, which the mail screen redraws from.
    /// </summary>
    public class MailAnswers
    {
        public const int MaxMails = 50;
        public const byte Succeeded = 0;
        public const byte Failed = 1;
        public const byte RefusedStranger = 37;

        private readonly GameServer m_Server;
        private readonly FriendAnswers m_Friends;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, List<MailInfo>> m_Boxes = new Dictionary<uint, List<MailInfo>>();
        private readonly HashSet<uint> m_RefuseStrangers = new HashSet<uint>();
        private long m_nNextMailID = 0;

        public MailAnswers(GameServer server, FriendAnswers friends, ItemAnswers items)
        {
            m_Server = server;
            m_Friends = friends;
            m_Items = items;
        }

        public static MailAnswers Attach(GameServer server, FriendAnswers friends, ItemAnswers items)
        {
            MailAnswers mails = new MailAnswers(server, friends, items);
            server.SystemMail = mails.SendSystemMail;
            server.RoleEntered.Add(mails.OnRoleEnter);
            server.Register(GameMsgType.MSG_C2S_GETMAILBOX, mails.OnGetMailBox);
            server.Register(GameMsgType.MSG_C2S_GETMAILINFO, mails.OnGetMailInfo);
            server.Register(GameMsgType.MSG_C2S_SENDMAIL, mails.OnSendMail);
            server.Register(GameMsgType.MSG_C2S_DELETEMAIL, mails.OnDeleteMail);
            server.Register(GameMsgType.MSG_C2S_GETMAILITEM, mails.OnGetMailItem);
            server.Register(GameMsgType.Msg_C2S_SetStrangerMailFlag, mails.OnSetStrangerMailFlag);
            return mails;
        }

        private List<MailInfo> BoxOf(uint roleID)
        {
            List<MailInfo> box;
            if (!m_Boxes.TryGetValue(roleID, out box))
            {
                box = new List<MailInfo>();
                m_Boxes[roleID] = box;
            }
            return box;
        }

        private void OnRoleEnter(Session session, Account account)
        {
            uint roleID = account.m_Role.m_nRoleID;
            bool accept = !m_RefuseStrangers.Contains(roleID);
            session.Send(new GameServer.BodyOut(GameMsgType.Msg_S2C_ReceiveStrangerMailFlag, w => w.PutBool(accept)));
            int unread = 0;
            foreach (MailInfo mail in BoxOf(roleID))
            {
                if (mail.m_bRead == 0)
                {
                    unread++;
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UNREADMAIL, w => w.PutUShort((ushort)unread)));
        }

        /// <summary>
        /// MailBaseInfo's layout.
        /// </summary>
        private static void PutMailBase(NetWriteBuffer w, MailInfo mail)
        {
            w.PutInt64(mail.m_nMailID);
            w.PutString(mail.m_strSenderName);
            w.PutString(mail.m_strTitle);
            w.PutUInt(mail.m_nSendTime);
            w.PutByte(mail.m_bRead);
            w.PutByte(mail.m_nHasItem);
            w.PutInt(mail.m_nMoney);
            w.PutInt(mail.m_BindingMB);
            w.PutUInt(mail.m_nExpTime);
            w.PutUInt(mail.m_nSenderID);
        }

        /// <summary>
        /// MailInfo's layout: the header, the body, then the attachments when it has any.
        /// </summary>
        private static void PutMail(NetWriteBuffer w, MailInfo mail)
        {
            PutMailBase(w, mail);
            w.PutString(mail.m_strContent);
            if (mail.m_nHasItem > 0)
            {
                w.PutUShort((ushort)mail.m_mapItems.Count);
                foreach (MailItem item in mail.m_mapItems.Values)
                {
                    item.doEncode(w);
                }
            }
        }

        /// <summary>
        /// The list, then (when not empty) the first mail in full, which counts as read.
        /// </summary>
        private void OnGetMailBox(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = session.Role;
            if (m_Server.Read<GetMailBoxIn>(session, body) == null || self == null)
            {
                return;
            }
            SendMailBox(session, self);
        }

        private void SendMailBox(Session session, Role self)
        {
            List<MailInfo> box = BoxOf(self.m_nRoleID);
            MailInfo first = box.Count > 0 ? box[0] : null;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GETMAILBOX, w =>
            {
                w.PutUShort((ushort)box.Count);
                foreach (MailInfo mail in box)
                {
                    PutMailBase(w, mail);
                }
                if (first != null)
                {
                    w.PutByte(1);
                    first.m_bRead = 1;
                    PutMail(w, first);
                }
            }));
        }

        private void OnGetMailInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GetMailInfoIn req = m_Server.Read<GetMailInfoIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            MailInfo found = BoxOf(self.m_nRoleID).Find(m => m.m_nMailID == req.nMailID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GETMAILINFO, w =>
            {
                if (found == null)
                {
                    w.PutByte(Failed);
                    return;
                }
                found.m_bRead = 1;
                w.PutByte(Succeeded);
                PutMail(w, found);
            }));
        }

        private void OnSendMail(Session session, GameMsgType msgType, byte[] body)
        {
            SendMailIn req = m_Server.Read<SendMailIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Role receiver = req.nReceiverID > 0 ? m_Friends.GetRole(req.nReceiverID) : m_Friends.FindRole(req.strReceiverName.Trim());
            byte result = Succeeded;
            if (receiver == null || receiver.m_nRoleID == self.m_nRoleID || req.strTitle.Length == 0 || req.strContent.Length == 0)
            {
                result = Failed;
            }
            else if (m_RefuseStrangers.Contains(receiver.m_nRoleID) && !m_Friends.AreFriends(receiver.m_nRoleID, self.m_nRoleID))
            {
                result = RefusedStranger;
            }
            else
            {
                Deliver(receiver.m_nRoleID, new MailInfo() { m_strSenderName = self.m_strName, m_nSenderID = self.m_nRoleID, m_strTitle = req.strTitle, m_strContent = req.strContent });
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SENDMAIL, w => w.PutByte(result)));
        }

        /// <summary>
        /// Puts the mail first in the receiver's box (the oldest goes when it is full); a receiver
        /// online hears of it.
        /// </summary>
        private void Deliver(uint receiverID, MailInfo mail)
        {
            List<MailInfo> box = BoxOf(receiverID);
            if (box.Count >= MaxMails)
            {
                box.RemoveAt(box.Count - 1);
            }
            uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            mail.m_nMailID = ++m_nNextMailID;
            mail.m_nSendTime = now;
            mail.m_nExpTime = now + 30 * 24 * 3600;
            box.Insert(0, mail);
            Session other = m_Friends.SessionOf(receiverID);
            if (other != null)
            {
                other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RECEIVEMAIL, w => w.PutInt64(mail.m_nMailID)));
            }
        }

        /// <summary>
        /// A mail from the system (sender id 0) with the given items of the item table.
        /// </summary>
        public void SendSystemMail(uint receiverID, string title, string content, List<MailItem> items)
        {
            MailInfo mail = new MailInfo() { m_strSenderName = string.Empty, m_strTitle = title, m_strContent = content };
            foreach (MailItem item in items)
            {
                mail.m_mapItems.Add(item.m_nType, item);
            }
            mail.m_nHasItem = (byte)(items.Count > 0 ? 1 : 0);
            Deliver(receiverID, mail);
        }

        /// <summary>
        /// The mail's items go into the bag (each new place is sent) and leave the mail.
        /// </summary>
        private void OnGetMailItem(Session session, GameMsgType msgType, byte[] body)
        {
            GetMailItemIn req = m_Server.Read<GetMailItemIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            MailInfo mail = BoxOf(self.m_nRoleID).Find(m => m.m_nMailID == req.nMailID);
            string error = mail == null ? "Mail_NotExist" : mail.m_nHasItem == 0 ? "Mail_NoItem" : string.Empty;
            if (error.Length == 0)
            {
                foreach (MailItem item in mail.m_mapItems.Values)
                {
                    PrideLor.Client.Data.Item.CItemInfo info = m_Items.GetInfo(item.m_nType);
                    if (info == null)
                    {
                        continue;
                    }
                    ushort index = m_Items.AddItem(self, info, item.m_nCount);
                    m_Items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), index);
                }
                mail.m_mapItems.Clear();
                mail.m_nHasItem = 0;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GETMAILITEM, w =>
            {
                w.PutByte(error.Length == 0 ? Succeeded : Failed);
                w.PutString(error);
            }));
        }

        private void OnDeleteMail(Session session, GameMsgType msgType, byte[] body)
        {
            DeleteMailIn req = m_Server.Read<DeleteMailIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            BoxOf(self.m_nRoleID).RemoveAll(m => req.aListMailID.Contains(m.m_nMailID));
            SendMailBox(session, self);
        }

        private void OnSetStrangerMailFlag(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = session.Role;
            if (self == null || body.Length < 1)
            {
                return;
            }
            bool accept = new NetReadBuffer(body).GetBool();
            if (accept)
            {
                m_RefuseStrangers.Remove(self.m_nRoleID);
            }
            else
            {
                m_RefuseStrangers.Add(self.m_nRoleID);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.Msg_S2C_SetStrangerMailFlag, w => w.PutBool(accept)));
        }

        #region the mail requests as the server reads them

        public class GetMailBoxIn : GameMsg_C2S_GetMailBox
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                nPage = DataIn.GetUShort();
                return true;
            }
        }

        public class GetMailInfoIn : GameMsg_C2S_GetMailInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                nMailID = DataIn.GetInt64();
                return true;
            }
        }

        public class SendMailIn : GameMsg_C2S_SendMail
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                nReceiverID = DataIn.GetUInt();
                strReceiverName = DataIn.GetPerfixString();
                strTitle = DataIn.GetPerfixString();
                strContent = DataIn.GetPerfixString();
                return true;
            }
        }

        public class GetMailItemIn : GameMsg_C2S_GetMailItem
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                nMailID = DataIn.GetInt64();
                return true;
            }
        }

        public class DeleteMailIn : GameMsg_C2S_DeleteMail
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                aListMailID = new List<long>();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    aListMailID.Add(DataIn.GetInt64());
                }
                return true;
            }
        }

        #endregion
    }
}
