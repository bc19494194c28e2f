/*
 * Decodes a single DanceGroupInfo record sent for another player.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using UnityEngine;

    using Network;

    /**
     * @brief 获取其他玩家身上的标签信息
     */
    public class GameMsg_S2C_SendSimpleDanceGroupInfo : GameMsgBase
    {
        public DanceGroupInfo m_GroupInfo = new DanceGroupInfo(); //舞团自己的信息

        public GameMsg_S2C_SendSimpleDanceGroupInfo()
            : base(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The record takes up the whole body and is decoded into the instance created with the
            // message.
            m_GroupInfo.doDecode(DataIn);

            return true;
        }

        /**
         * @brief 消息体创建器
         */
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendSimpleDanceGroupInfo();
        }
    }
}
