/*
 * Defines both directions of dance group detail traffic. Requests write their fields to a
 * NetWriteBuffer in doEncode; replies read a NetReadBuffer in doDecode and expose a static
 * CreateMsg. The requests are rename, contribute three resource amounts, and upgrade, which has an
 * empty body. The replies are results for those requests, pushes of a new announcement or profile,
 * and GameMsg_S2C_DanceGroupInfo. That last one reads a short header and stops early when there is
 * no usable group; otherwise it goes on to the group, its applicants, its members and the star
 * activity.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 修改舞团名称请求
    /// </summary>
    public class GameMsg_C2S_RequestChangeDanceGroupName : GameMsgBase
    {
        public string m_strNewName = String.Empty;

        public GameMsg_C2S_RequestChangeDanceGroupName()
            : base(GameMsgType.MSG_C2S_RequestChangeDanceGroupName)
        {
        }

        /// <summary>
        /// Writes only the new name with PutString. No group id is sent.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(this.m_strNewName);
            return true;
        }
    }

    /// <summary>
    /// 修改舞团名称返回
    /// </summary>
    public class GameMsg_S2C_RequestChangeDanceGroupNameResult : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nCdTime;
        public string m_strNewName = String.Empty;

        public GameMsg_S2C_RequestChangeDanceGroupNameResult()
            : base(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult)
        {
        }

        /// <summary>
        /// The wire order is result, name, then cooldown, which differs from the order the fields
        /// are declared in; the reads must keep this order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nResult = DataIn.GetUShort();
            this.m_strNewName = DataIn.GetPerfixString();
            this.m_nCdTime = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangeDanceGroupNameResult();
        }
    }

    public class GameMsg_C2S_RequestContribute : GameMsgBase
    {
        public uint m_nResACount;
        public uint m_nResBCount;
        public uint m_nResCCount;

        public GameMsg_C2S_RequestContribute()
            : base(GameMsgType.MSG_C2S_RequestContribute)
        {
        }

        /// <summary>
        /// Three uint amounts written in A, B, C order. A zero is still written, so the body always
        /// has the same shape.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(this.m_nResACount);
            DataOut.PutUInt(this.m_nResBCount);
            DataOut.PutUInt(this.m_nResCCount);

            return true;
        }
    }


    public class GameMsg_S2C_RequestContributeResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_RequestContributeResult()
            : base(GameMsgType.MSG_S2C_RequestContributeResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single ushort result, with no echo of the amounts contributed.
            this.m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestContributeResult();
        }
    }

    /// <summary>
    /// 升级舞团
    /// </summary>
    public class GameMsg_C2S_RequestUpgradeGroup : GameMsgBase
    {
        public GameMsg_C2S_RequestUpgradeGroup()
            : base(GameMsgType.MSG_C2S_RequestUpgradeGroup)
        {
        }

        /// <summary>
        /// Writes nothing: the message type alone asks for the upgrade.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /// <summary>
    /// 升级舞团返回
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeGroupResult : GameMsgBase
    {
        public ushort m_nResult;
        public ushort m_nCurLevel;
        public uint m_nNewMaxResA;
        public uint m_nNewMaxResB;
        public uint m_nNewMaxResC;

        public GameMsg_S2C_RequestUpgradeGroupResult()
            : base(GameMsgType.MSG_S2C_RequestUpgradeGroupResult)
        {
        }

        /// <summary>
        /// Result and new level come first, then the three new resource caps in A, B, C order,
        /// matching the contribute request.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nResult = DataIn.GetUShort();
            this.m_nCurLevel = DataIn.GetUShort();
            this.m_nNewMaxResA = DataIn.GetUInt();
            this.m_nNewMaxResB = DataIn.GetUInt();
            this.m_nNewMaxResC = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeGroupResult();
        }
    }

    /// <summary>
    /// 修改公会公告
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupAnnounce : GameMsgBase
    {
        public string m_NewAnnounce = String.Empty;

        public GameMsg_S2C_UpdateDanceGroupAnnounce()
            : base( GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The whole body is the new announcement string.
            this.m_NewAnnounce = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupAnnounce();
        }
    }

    /// <summary>
    /// 修改公会宣言
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupProfile : GameMsgBase
    {
        public string m_NewProfile = String.Empty;

        public GameMsg_S2C_UpdateDanceGroupProfile()
            : base( GameMsgType.MSG_S2C_UpdateDanceGroupProfile )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The whole body is the new profile string.
            this.m_NewProfile = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupProfile();
        }
    }

    /// <summary>
    /// **服务器发给客户端的舞团信息
    /// </summary>
    public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
    {
        //舞团的id
        public uint m_nGroupID;
        //是否有效
        public bool m_bIsValid;

        //单击得那个地方弹出来的 1舞星活动 2舞团成就
        public ushort m_ClickPlace; //1 舞星 2 成就

        //是否有舞团
        public bool m_HasDanceGroup = false;

        //舞团自己的信息
        public  MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();
        //申请入团的成员列表
        public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
        //舞团成员列表
        public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
        //舞团的舞星活动
        public DanceGroupActivityInfo m_DGActivityInfo = new DanceGroupActivityInfo();

        /// <summary>
        /// 构造
        /// </summary>
        public GameMsg_S2C_DanceGroupInfo() : base(GameMsgType.MSG_S2C_DanceGroupInfo)
        {
        }

        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            //舞团的id
             m_nGroupID = DataIn.GetUInt();

            //舞团是否下线
            m_bIsValid = DataIn.GetBool();

            //打开界面的位置
            m_ClickPlace = DataIn.GetUShort();

            //是否有舞团
            m_HasDanceGroup = DataIn.GetBool();

            //无效或者没有加入舞团
            if (m_nGroupID == 0 || m_bIsValid == false || m_HasDanceGroup==false) return true;

            //舞团自己的信息
            m_MyGroupInfo.doDecodeAll(DataIn);

            //申请入团的成员的个数
            ushort ApplyMemberNumber = DataIn.GetUShort();

            // Reached only when the group id is nonzero and both flags are true. Otherwise
            // doDecode has already returned, leaving m_MyGroupInfo, both lists and
            // m_DGActivityInfo as constructed. Example: group id 0 with both flags true still
            // stops after the four header fields.
            for (int i = 0; i < ApplyMemberNumber; i++)
            {
                ApplyMemberInfo applyMemberInfo = new ApplyMemberInfo();
                applyMemberInfo.doDecode(DataIn);
                // Entries are appended to the list created at construction, which is not cleared
                // first.
                m_ApplyMemberList.Add(applyMemberInfo);
            }

            //舞团成员列表
            ushort member_number = DataIn.GetUShort();

            // Members come after all applicants on the wire, each decoded by DanceGroupMember.
            for (int i = 0; i < member_number; i++)
            {
                DanceGroupMember member = new DanceGroupMember();
                member.doDecode(DataIn);
                m_DanceGroupMemberList.Add(member);
            }
            //舞团舞星活动信息
            m_DGActivityInfo.doDecodeBaseInfo(DataIn);

            // The activity part is read last through doDecodeBaseInfo, the method
            // GameMsg_S2C_SendDanceGroupInfo also uses.
            return true;
        }

        /// <summary>
        /// 消息体创建器
        /// </summary>
        /// <returns></returns>
        static public GameMsgBase CreateMsg()
        {
            // Static factory returning a message with empty lists and default flags.
            return new GameMsg_S2C_DanceGroupInfo();
        }
    }
}
