/*
 * Implements the announcement exchange. GameMsg_C2S_GetAnnouncement sends the client's
 * announcement version. GameMsg_S2C_UpdateAnnouncement returns a version and a counted list of
 * announcements, building each CAnnounceInfo field by field. GameMsg_S2C_AnnoucementUpdated is an
 * empty notice. GameMsg_C2S_ReadAnnouncement reports one announcement ID as read.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求公告信息
    /// </summary>
    public class GameMsg_C2S_GetAnnouncement : GameMsgBase
    {
        public int m_AnnounceVersion = 0;      
        public GameMsg_C2S_GetAnnouncement()
            : base(GameMsgType.MSG_C2S_GetAnnouncement) { }
        /// <summary>
        /// The body is the version as a single int.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_AnnounceVersion);
            return true;
        }
    }

    /// <summary>
    /// 返回公告
    /// </summary>
    public class GameMsg_S2C_UpdateAnnouncement : GameMsgBase
    {
        public int m_AnnounceVersion = 0;          
        public List<CAnnounceInfo> m_AnnounceList = new List<CAnnounceInfo>();
        public GameMsg_S2C_UpdateAnnouncement() : base(GameMsgType.MSG_S2C_UpdateAnnouncement) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AnnounceVersion = DataIn.GetInt();
            // The list is created at declaration. Clearing it makes a repeated decode replace the
            // announcements rather than append to them.
            if (null != m_AnnounceList)
            {
                m_AnnounceList.Clear();
            }
            // Each entry is read as: int ID, type byte, title, content and date strings, read flag
            // bool, and a style byte. An icon list and a hyperlink-type byte follow.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                CAnnounceInfo announceData = new CAnnounceInfo();
                announceData.m_nAnnounceID = DataIn.GetInt();
                announceData.m_nAnnounceType = DataIn.GetByte();
                announceData.m_strAnnounceTitle = DataIn.GetPerfixString();
                announceData.m_strAnnounceContent = DataIn.GetPerfixString();
                announceData.m_strDate = DataIn.GetPerfixString();
                announceData.m_hasRead = DataIn.GetBool();
                // The style byte is cast straight to ActivityStyle, with no range check.
                announceData.m_ActivityStyle = (ActivityStyle)DataIn.GetByte();
                if (null != announceData.m_listIcon)
                {
                    announceData.m_listIcon.Clear();
                }
                // The icon paths follow as a ushort count and then that many prefixed strings.
                ushort nIconCount = DataIn.GetUShort();
                for (int j = 0; j < nIconCount; ++j)
                {
                    string strIconPath = DataIn.GetPerfixString();
                    announceData.m_listIcon.Add(strIconPath);
                }
                // The hyperlink byte ends each entry. It must be read before the next entry's ID,
                // or every later announcement shifts.
                announceData.m_nHyperlinkType = DataIn.GetByte();

                m_AnnounceList.Add(announceData);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateAnnouncement();
        }
    }

    /// <summary>
    /// 公告更新 (文本结构更新或者媒体包文件更新)
    /// </summary>
    public class GameMsg_S2C_AnnoucementUpdated : GameMsgBase
    {
        public GameMsg_S2C_AnnoucementUpdated()
            : base(GameMsgType.MSG_S2C_AnnoucementUpdated) { }
        /// <summary>
        /// There is no payload. Only the message's arrival matters.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AnnoucementUpdated();
        }
    }

	/// <summary>
	/// 请求已读公告
	/// </summary>
	public class GameMsg_C2S_ReadAnnouncement : GameMsgBase
    {
        public int m_nID = 0;           //公告的ID
        public GameMsg_C2S_ReadAnnouncement()
            : base(GameMsgType.MSG_C2S_ReadAnnouncement) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is the announcement ID as one int.
            DataOut.PutInt(m_nID);
            return true;
        }
    }
}
