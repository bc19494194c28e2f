/*
 * Decodes a page of live rooms: the current page, the total count, then a ushort count of
 * LiveRoomBriefInfo entries, each decoded in turn from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_GetLiveRoomListRes : GameMsgBase
    {
        /// <summary>
        /// 当前页面
        /// </summary>
        public ushort m_nCurPage = 0;

        /// <summary>
        /// 总页面数量
        /// </summary>
        public ushort m_nTotalCount = 0;

        /// <summary>
        /// 详细房间列表
        /// </summary>
        public List<LiveRoomBriefInfo> m_RoomInfoList = new List<LiveRoomBriefInfo>();

        public GameMsg_S2C_GetLiveRoomListRes()
            : base(GameMsgType.MSG_S2C_GetLiveRoomListRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();

            // For example, a count of 2 reads two room blocks, each with its own name, content
            // string and player-name list, before decoding ends.
            ushort nDancerNum = DataIn.GetUShort();
            for (ushort i = 0; i < nDancerNum; ++i)
            {
                LiveRoomBriefInfo RoomInfo = new LiveRoomBriefInfo();
                RoomInfo.doDecode(DataIn);
                // The list exists from construction, so a zero count yields an empty list, not
                // null.
                m_RoomInfoList.Add(RoomInfo);
            }
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLiveRoomListRes();
        }
    }
}
