/*
 * Decodes one page of the group list. The header holds a begin index, a ushort count and a uint
 * total, followed by a separately counted list of DanceGroupInfo records.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;

    using UnityEngine;

    using Network;

    /**
     * @brief 服务器本次发给客户端的舞团列表
     */
    public class GameMsg_S2C_SendDanceGroupInfoList : GameMsgBase
    {
        public uint m_nBeginIndex; //本次开始的下标
        public ushort m_nCount; //本次发送的个数
        public uint m_nTotal; //服务器的总个数

        public List<DanceGroupInfo> m_GroupInfoList = new List<DanceGroupInfo>(); //本次接收到的舞团信息

        public GameMsg_S2C_SendDanceGroupInfoList()
            : base(GameMsgType.MSG_S2C_SendDanceGroupInfoList)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBeginIndex = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nTotal = DataIn.GetUInt();

            // A second count read from the wire. The loop and m_GroupInfoList.Count follow this
            // value, not m_nCount.
            ushort infoCount = DataIn.GetUShort();

            for (uint i = 0; i < infoCount; ++i)
            {
                DanceGroupInfo info = new DanceGroupInfo();
                info.doDecode(DataIn);
                // Records are appended in wire order to the list created at construction.
                m_GroupInfoList.Add(info);
            }

            return true;

        }

        /**
         * @brief 消息体创建器
         */
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendDanceGroupInfoList();
        }
    }
}
