/*
 * Decodes a friend-list room summary: eight scalar room fields, then a ushort-counted list of
 * players, each read with RoomPlayerInfo.doDecode_Lantern.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Room;
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// 好友列表房间信息;
    /// </summary>
    public class LanternRoomInfo
    {
        /// <summary>
        /// 房间类型;
        /// </summary>
        public byte m_RoomType = 7;

        /// <summary>
        /// 场景编号;
        /// </summary>
        public byte m_SceneID;

        /// <summary>
        /// 歌曲编号;
        /// </summary>
        public short m_SongID;

        /// <summary>
        /// 模式
        /// </summary>
        public byte m_Mode;

        /// <summary>
        /// 等级
        /// </summary>
        public byte m_Level;

        /// <summary>
        /// 是否使用有奖赛规则
        /// </summary>
        public byte m_SelfRoomType;

        /// <summary>
        /// 玩法类型;
        /// mode1:创建者
        /// mode2:选择者
        /// mode3:全随机;
        /// </summary>
        public byte m_DanceModeType = 0;

        /// <summary>
        /// 房间是否是自己创建(0->自己创建，1不是);
        /// </summary>
        public bool m_IsHost;

        /// <summary>
        /// 玩家列表;
        /// </summary>
        public List<RoomPlayerInfo> m_Dancer = new List<RoomPlayerInfo>();

        public LanternRoomInfo()
        {

        }

        public void doDecode(NetReadBuffer DataIn)
        {
            // The room type default of 7 only holds until decoding, which overwrites it with the
            // byte that was sent.
            m_RoomType = DataIn.GetByte();
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetShort();
            m_Mode = DataIn.GetByte();
            m_Level = DataIn.GetByte();
            m_SelfRoomType = DataIn.GetByte();
            // The host flag is read before the dance mode type, unlike the field declaration
            // order; the wire order is the one written here.
            m_IsHost = DataIn.GetBool();
            m_DanceModeType = DataIn.GetByte();

            ushort nDancerNum = DataIn.GetUShort();
            for (ushort i = 0; i < nDancerNum; ++i)
            {
                RoomPlayerInfo PlayerInfo = new RoomPlayerInfo();
                // Players are read with the doDecode_Lantern variant, not the doDecode used for
                // live room players.
                PlayerInfo.doDecode_Lantern(DataIn);
                // m_Dancer is only appended to, so decoding the same instance twice would
                // duplicate players.
                m_Dancer.Add(PlayerInfo);
            }
        }
    }
}
