/*
 * Holds one announcement's data as public fields with no behavior; only the icon path list is
 * created up front, so the other reference fields start null until assigned.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    public class CAnnounceInfo
    {
        public byte m_nIndex;                                   // 索引
        public int m_nAnnounceID;                               // 公告ID
        public byte m_nAnnounceType;                            // 公告类型
        public string m_strAnnounceTitle;                       // 公告标题
        public string m_strAnnounceContent;                     // 公告内容
        public string m_strDate;                                // 日期
        public bool m_hasRead;                                  // 是否已读
        public ActivityStyle m_ActivityStyle;                   // 活动样式
        /// <summary>
        /// Starts as an empty list, not null, so paths can be added directly.
        /// </summary>
        public List<string> m_listIcon = new List<string>();    // 图片路径列表
        public byte m_nHyperlinkType;                           // 超链接类型，参考ANNOUNCEMENT_HYPERLINK_TYPE
    }
}
