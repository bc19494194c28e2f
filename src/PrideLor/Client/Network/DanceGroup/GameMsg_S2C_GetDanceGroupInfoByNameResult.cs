/*
 * Decodes a group search result: a uint total, the search text echoed back, and a ushort-counted
 * list of DanceGroupInfo records, each decoded by DanceGroupInfo itself.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;

    using UnityEngine;

    using Network;

    //服务器返回搜索舞团结果
    public class GameMsg_S2C_GetDanceGroupInfoByNameResult : GameMsgBase
    {
        public uint m_nTotal;
        public string m_SearchName;
        public List<DanceGroupInfo> m_GroupInfoList = new List<DanceGroupInfo>();

        public GameMsg_S2C_GetDanceGroupInfoByNameResult()
            :base(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult)
        {

        }

        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTotal = DataIn.GetUInt();
            m_SearchName = DataIn.GetPerfixString();

            // The number of records in this message, separate from m_nTotal. The list length
            // follows this count.
            ushort DansGroupCount = DataIn.GetUShort();

            for (uint i = 0; i < DansGroupCount; ++i)
            {
                DanceGroupInfo info = new DanceGroupInfo();
                info.doDecode(DataIn);
                // Records are appended to the list created with the message, in wire order.
                m_GroupInfoList.Add(info);
            }
            return true;
        }

        /// <summary>
        /// 消息体创建器
        /// </summary>
        /// <returns></returns>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDanceGroupInfoByNameResult();
        }
    }
}
