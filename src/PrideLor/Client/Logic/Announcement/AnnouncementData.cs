using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Announcement
{
    /// <summary>
    /// Announcements last received from the server and the version they belong to.
    /// </summary>
    public class AnnouncementData
    {
        public static int AnnounceVersion = 0;

        public static List<CAnnounceInfo> ListAnnounce = new List<CAnnounceInfo>();

        //--带HOT标记的公告（滚动简讯）--//
        public static List<CAnnounceInfo> ListHotAnnounce = new List<CAnnounceInfo>();

        public static int NotReadCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < ListAnnounce.Count; i++)
                {
                    if (!ListAnnounce[i].m_hasRead)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Replaces the held list; each entry's index is its position (1-based, 0 means none chosen).
        /// </summary>
        public static void SetAnnounce(int version, List<CAnnounceInfo> list)
        {
            AnnounceVersion = version;
            ListAnnounce = new List<CAnnounceInfo>();
            ListHotAnnounce = new List<CAnnounceInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                CAnnounceInfo info = list[i];
                info.m_nIndex = (byte)(i + 1);
                ListAnnounce.Add(info);
                if (info.m_ActivityStyle == ActivityStyle.Hot)
                {
                    ListHotAnnounce.Add(info);
                }
            }
        }
    }
}
