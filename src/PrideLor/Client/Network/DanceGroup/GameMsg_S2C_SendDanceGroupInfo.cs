/*
 * Decodes a full snapshot of the player's own group: the group record through doDecodeAll, then
 * applicants, then members (each list prefixed by a ushort count), and finally the star activity
 * through doDecodeBaseInfo. The body matches the part of GameMsg_S2C_DanceGroupInfo after its
 * header, with no header and no early return.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;
    using UnityEngine;
    using Network;

    /**
     * @brief 服务器发给客户端舞团信息
     */
    public class GameMsg_S2C_SendDanceGroupInfo : GameMsgBase
    {
        //舞团自己的信息
        public MyDanceGroupInfo m_GroupInfo = new MyDanceGroupInfo();
        //舞团成员列表
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        //申请入团的成员列表
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
        //舞星活动
        public DanceGroupActivityInfo m_DGAcitivtyInfo = new DanceGroupActivityInfo();

        /// <summary>
        /// All four containers are created here, so they are non-null even before decoding.
        /// </summary>
        public GameMsg_S2C_SendDanceGroupInfo()
            : base(GameMsgType.MSG_S2C_SendDanceGroupInfo)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            //舞团自己的信息
            m_GroupInfo.doDecodeAll(DataIn);

            //申请入团的成员的个数
            ushort ApplyMemberNumber = DataIn.GetUShort();

            // Applicants are read before members. Swapping the two loops would misread both.
            for (int i = 0; i < ApplyMemberNumber; i++)
            {
                ApplyMemberInfo info = new ApplyMemberInfo();
                info.doDecode(DataIn);
                m_ApplyMemberList.Add(info);
            }

            //舞团成员列表
            ushort member_number = DataIn.GetUShort();

            // Members follow; a count of zero leaves the list empty, not null.
            for (int i = 0; i < member_number; i++)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                m_DanceGroupMemberList.Add(member);
            }
            // 舞星活动
            m_DGAcitivtyInfo.doDecodeBaseInfo(DataIn);

            return true;
        }

        /**
         * @brief 消息体创建器
         */
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendDanceGroupInfo();
        }
    }
}
