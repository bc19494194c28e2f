using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// One page of the lobby's room list.
    /// </summary>
    public class GameMsg_S2C_GetRoomListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<RoomBriefInfo> m_RoomInfoList = new List<RoomBriefInfo>();

        public GameMsg_S2C_GetRoomListRes() : base(GameMsgType.MSG_S2C_GetRoomListRes)
        {
        }

        /// <summary>
        /// Wire order: page, total room count, a ushort count and the rooms of the page.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            m_RoomInfoList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RoomBriefInfo info = new RoomBriefInfo();
                info.doDecode(DataIn);
                m_RoomInfoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRoomListRes();
        }
    }
}
