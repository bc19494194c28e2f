using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Mail;

namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// The mailbox as the server last listed it, the mail bodies read so far, the new-mail count
    /// and whether mail from strangers is accepted.
    /// </summary>
    public class MailData
    {
        private static Dictionary<long, MailBaseInfo> m_DicBaseMail = new Dictionary<long, MailBaseInfo>();
        private static Dictionary<long, MailInfo> m_DicMail = new Dictionary<long, MailInfo>();
        private static int m_nNewMailCount = 0;
        private static bool m_bStrangeMailFlag = true;

        public static bool StrangeMailFlag
        {
            get { return m_bStrangeMailFlag; }
            set { m_bStrangeMailFlag = value; }
        }

        /// <summary>
        /// Replaces the list; bodies of mails no longer listed are forgotten.
        /// </summary>
        public static void SetMailBox(Hashtable mailMap, MailInfo firstMail)
        {
            m_DicBaseMail.Clear();
            if (mailMap != null)
            {
                foreach (DictionaryEntry entry in mailMap)
                {
                    MailBaseInfo info = entry.Value as MailBaseInfo;
                    if (info != null)
                    {
                        m_DicBaseMail[info.m_nMailID] = info;
                    }
                }
            }
            List<long> removeList = new List<long>();
            foreach (long id in m_DicMail.Keys)
            {
                if (!m_DicBaseMail.ContainsKey(id))
                {
                    removeList.Add(id);
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                m_DicMail.Remove(removeList[i]);
            }
            if (firstMail != null)
            {
                AddMail(firstMail);
            }
        }

        /// <summary>
        /// Keeps a mail body; the listed mail counts as read from now on.
        /// </summary>
        public static void AddMail(MailInfo mail)
        {
            if (mail == null || mail.m_nMailID <= 0)
            {
                return;
            }
            mail.m_bRead = 1;
            m_DicMail[mail.m_nMailID] = mail;
            MailBaseInfo baseInfo;
            if (m_DicBaseMail.TryGetValue(mail.m_nMailID, out baseInfo))
            {
                baseInfo.m_bRead = 1;
            }
        }

        /// <summary>
        /// The body read before, or null when it has to be asked for.
        /// </summary>
        public static MailInfo GetMail(long mailId)
        {
            MailInfo mail;
            if (m_DicMail.TryGetValue(mailId, out mail))
            {
                return mail;
            }
            return null;
        }

        /// <summary>
        /// The listed mails, newest first.
        /// </summary>
        public static List<MailBaseInfo> GetBaseMailsSorted()
        {
            List<MailBaseInfo> list = new List<MailBaseInfo>(m_DicBaseMail.Values);
            list.Sort((a, b) =>
            {
                int c = b.m_nSendTime.CompareTo(a.m_nSendTime);
                return c != 0 ? c : b.m_nMailID.CompareTo(a.m_nMailID);
            });
            return list;
        }

        public static void UpdateNewMailCount(int count)
        {
            m_nNewMailCount = count > 0 ? count : 0;
        }

        public static void AddNewMail()
        {
            m_nNewMailCount++;
        }

        public static bool HasUnReadMail()
        {
            return m_nNewMailCount > 0;
        }

        public static void ClearMailCache()
        {
            m_DicBaseMail.Clear();
            m_DicMail.Clear();
            m_nNewMailCount = 0;
            m_bStrangeMailFlag = true;
        }
    }
}
