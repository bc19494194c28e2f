/*
 * Decodes one page of the amusement room list. The page number and total count are kept as sent,
 * and each room brief is decoded in turn into m_RoomInfoList.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_S2C_RequestAmusementRoomListRes : GameMsgBase
    {
        public ushort m_nCurPage = 0;
        public ushort m_nTotalCount = 0;
        public List<AmusementRoomBrief> m_RoomInfoList = new List<AmusementRoomBrief>();

        public GameMsg_S2C_RequestAmusementRoomListRes()
            : base(GameMsgType.MSG_S2C_GetAmuseRoomListRes)
        {
        }

        /// <summary>
        /// Page, total room count, then a ushort-counted list of rooms on that page.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            // Clearing first means a reused message holds only this page and no rooms from an
            // earlier decode.
            m_RoomInfoList.Clear();
            // The count is a ushort, so a page holds at most 65535 rooms. A count of 0 leaves the
            // list empty, while m_nTotalCount can still be non-zero.
            for (int i = 0; i < count; ++i)
            {
                AmusementRoomBrief brief = new AmusementRoomBrief();
                brief.DoDecode(DataIn);
                m_RoomInfoList.Add(brief);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestAmusementRoomListRes();
        }
    }
}
