/*
 * Registers six server reply handlers, and each casts its message to the expected type and ignores
 * it otherwise. The mailbox reply replaces the mail list and forgets bodies no longer listed. A
 * mail body is stored only on a zero result. The unread count reply sets the new-mail count, while
 * a received-mail notice only adds one to it and does not add the mail to the list. Both stranger
 * mail flag messages write the same flag.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;

namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// Keeps MailData up to date from the mail replies, before the mail screens redraw.
    /// </summary>
    public class MailLogic : BaseLogic
    {
        public MailLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MailLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MailLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILBOX, OnGetMailBox);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILINFO, OnGetMailInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UNREADMAIL, OnUnReadMail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RECEIVEMAIL, OnReceiveMail);
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_SetStrangerMailFlag, OnSetStrangerMailFlag);
            NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ReceiveStrangerMailFlag, OnReceiveStrangerMailFlag);
        }

        private void OnGetMailBox(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailBox m = msg as GameMsg_S2C_GetMailBox;
            if (m != null)
            {
                // The first mail in the reply, when present, is stored as read after the list is
                // replaced.
                MailData.SetMailBox(m.aMailMap, m.aFirstMail);
            }
        }

        private void OnGetMailInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailInfo m = msg as GameMsg_S2C_GetMailInfo;
            // A nonzero result stores nothing, so GetMail keeps returning null for that mail.
            if (m != null && m.nResult == 0)
            {
                MailData.AddMail(m.aMailInfo);
            }
        }

        private void OnUnReadMail(GameMsgBase msg)
        {
            GameMsg_S2C_UnReadMail m = msg as GameMsg_S2C_UnReadMail;
            if (m != null)
            {
                // A negative count is stored as 0, which makes HasUnReadMail false.
                MailData.UpdateNewMailCount(m.m_nMailCount);
            }
        }

        private void OnReceiveMail(GameMsgBase msg)
        {
            // Only the message type is checked; nothing from the message's contents is stored.
            if (msg is GameMsg_S2C_ReceiveMail)
            {
                MailData.AddNewMail();
            }
        }

        /// <summary>
        /// Both this reply and the one below write the same flag, so whichever arrives last decides
        /// it.
        /// </summary>
        private void OnSetStrangerMailFlag(GameMsgBase msg)
        {
            GameMsg_S2C_SetStrangerMailFlag m = msg as GameMsg_S2C_SetStrangerMailFlag;
            if (m != null)
            {
                MailData.StrangeMailFlag = m.m_IsOpenMailFlag;
            }
        }

        private void OnReceiveStrangerMailFlag(GameMsgBase msg)
        {
            GameMsg_S2C_ReceiveStrangerMailFlag m = msg as GameMsg_S2C_ReceiveStrangerMailFlag;
            if (m != null)
            {
                MailData.StrangeMailFlag = m.m_IsOpenMailFlag;
            }
        }
    }
}
