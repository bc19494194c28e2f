/*
 * Decodes the server's replies and notifications about a dance group into plain message objects.
 * Each class passes its own GameMsgType to the GameMsgBase constructor, and doDecode reads its
 * fields from a NetReadBuffer in a fixed order that must match the order the sender wrote them.
 * The static CreateMsg returns an empty instance for doDecode to fill. Most classes carry a single
 * ushort result code. Two classes read nothing at all. The others hand the buffer to the decoders
 * of MyDanceGroupInfo, DanceGroupMember or ApplyMemberInfo, or read role ids.
 */
using System;

namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;

    using UnityEngine;

    using Network;
    //退出舞团结果
    public class GameMsg_S2C_ExitDanceGroupResult : GameMsgBase
    {
        /// <summary>
        /// Result code of the exit request; its values are not interpreted anywhere in these
        /// classes, so callers compare it against codes defined elsewhere.
        /// </summary>
        public ushort m_nResult;

        public GameMsg_S2C_ExitDanceGroupResult()
            : base(GameMsgType.MSG_S2C_ExitDanceGroupResult)
        {

        }
        /// <summary>
        /// Reads exactly one unsigned 16-bit value and returns true. Every doDecode in these
        /// messages returns true, so a decode failure is never reported through the return value.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        /// <summary>
        /// Static factory that returns a new instance with default fields; they stay at defaults
        /// until doDecode runs on that object.
        /// </summary>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExitDanceGroupResult();
        }

    };

    //更换团长结果
    public class GameMsg_S2C_ChangeDanceGroupLeaderResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_ChangeDanceGroupLeaderResult()
            : base(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult)
        { }

        /// <summary>
        /// Same one-field layout as the exit result, told apart only by the message type given to
        /// the base constructor.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupLeaderResult();
        }
    };

    /// <summary>
    /// Result of a dismiss request, decoded as a single ushort like the other result messages.
    /// </summary>
    public class GameMsg_S2C_DismissDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_DismissDanceGroupResult()
            : base(GameMsgType.MSG_S2C_DismissDanceGroupResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DismissDanceGroupResult();
        }
    };

    /// <summary>
    /// Result of cancelling a dismissal, with the same single-ushort body as the dismiss result.
    /// </summary>
    public class GameMsg_S2C_CancelDismissDanceGroupResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_CancelDismissDanceGroupResult()
            : base(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CancelDismissDanceGroupResult();
        }
    }

    //更新舞团职务名称结果
    public class GameMsg_S2C_UpdateDanceGroupTitleNameResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_UpdateDanceGroupTitleNameResult()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupTitleNameResult();
        }
    }

    /// <summary>
    /// Result for a title change. The title-name update above is a separate message type with the
    /// same one-field body.
    /// </summary>
    public class GameMsg_S2C_ChangeDanceGroupTitleResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_ChangeDanceGroupTitleResult()
            : base(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupTitleResult();
        }
    }

    /// <summary>
    /// Result sent to the member who requested a kick-out. The target's own notice is
    /// GameMsg_S2C_KickedOutDanceGroup below.
    /// </summary>
    public class GameMsg_S2C_KickOutDanceGroupMemberResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_KickOutDanceGroupMemberResult()
            : base(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickOutDanceGroupMemberResult();
        }
    }

    /// <summary>
    /// Notification with an empty body: receiving this message type is the whole event.
    /// </summary>
    public class GameMsg_S2C_KickedOutDanceGroup : GameMsgBase
    {
        public GameMsg_S2C_KickedOutDanceGroup()
            : base(GameMsgType.MSG_S2C_KickedOutDanceGroup)
        { }

        /// <summary>
        /// Reads nothing, so the buffer position is unchanged and no fields need resetting.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickedOutDanceGroup();
        }
    }

    /// <summary>
    /// Result of a colour update, decoded as one ushort.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupColorResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_UpdateDanceGroupColorResult()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupColorResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupColorResult();
        }
    }

    /// <summary>
    /// Result of a badge update, decoded as one ushort.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupBadgeResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_UpdateDanceGroupBadgeResult()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBadgeResult();
        }
    }
    
    //更新公会Profile结果
    public class GameMsg_S2C_UpdateDanceGroupProfileResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_UpdateDanceGroupProfileResult()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupProfileResult();
        }
    }

    //更新舞团公告结果
    public class GameMsg_S2C_UpdateDanceGroupAnnouncementResult : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_UpdateDanceGroupAnnouncementResult()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupAnnouncementResult();
        }
    }

    /// <summary>
    /// Another empty-body notification. Like the kicked-out message, it carries no group or role
    /// id.
    /// </summary>
    public class GameMsg_S2C_DanceGroupRemoved : GameMsgBase
    {
        public GameMsg_S2C_DanceGroupRemoved()
            : base(GameMsgType.MSG_S2C_DanceGroupRemoved)
        { }

        /// <summary>
        /// Consumes no bytes and always succeeds.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupRemoved();
        }
    }

    /// <summary>
    /// Partial refresh of the player's own group. It decodes through doDecodeData, while the full
    /// snapshots in GameMsg_S2C_DanceGroupInfo and GameMsg_S2C_SendDanceGroupInfo use doDecodeAll.
    /// The fields each method reads are defined in MyDanceGroupInfo.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupBaseInfo : GameMsgBase
    {
        //我的舞团基本信息
        public MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();

        public GameMsg_S2C_UpdateDanceGroupBaseInfo()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fills the MyDanceGroupInfo created at construction in place, so m_MyGroupInfo never
            // needs a null check.
            m_MyGroupInfo.doDecodeData(DataIn);

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupBaseInfo();
        }
    }

    /// <summary>
    /// Has the same layout as GameMsg_S2C_UpdateDanceGroupMember below. The two differ only by
    /// message type: one member record, decoded by DanceGroupMember.
    /// </summary>
    public class GameMsg_S2C_AddDanceGroupMember : GameMsgBase
    {
        public DanceGroupMember m_MemberInfo = new DanceGroupMember();

        public GameMsg_S2C_AddDanceGroupMember()
            : base(GameMsgType.MSG_S2C_AddDanceGroupMember)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The member record takes up the whole body; nothing is read after it.
            m_MemberInfo.doDecode(DataIn);

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddDanceGroupMember();
        }
    }

    /// <summary>
    /// Carries a changed member record with the same wire shape as the add-member message.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupMember : GameMsgBase
    {
        public DanceGroupMember m_MemberInfo = new DanceGroupMember();

        public GameMsg_S2C_UpdateDanceGroupMember()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupMember)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MemberInfo.doDecode(DataIn);

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupMember();
        }
    }
    
    /// <summary>
    /// Removes one or more members in a single message: a ushort count followed by that many uint
    /// role ids.
    /// </summary>
    public class GameMsg_S2C_RemoveDanceGroupMember : GameMsgBase
    {
        /// <summary>
        /// No initializer: the list exists only after a decode that saw a count above zero.
        /// </summary>
        public List<uint> m_nListRoleIDs;

        public GameMsg_S2C_RemoveDanceGroupMember()
            : base(GameMsgType.MSG_S2C_RemoveDanceGroupMember)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Count prefix. Its maximum is 65535 because it is read as a ushort.
            ushort num = DataIn.GetUShort();
            // With a count of zero the list is never created, so m_nListRoleIDs stays null rather
            // than empty, and readers must handle null.
            if (num > 0)
            {
                m_nListRoleIDs = new List<uint>();
                for (int i = 0; i < num; ++i)
                {
                    // Example: a count of 3 leads to three GetUInt reads, and the ids are added in
                    // the order they arrive.
                    m_nListRoleIDs.Add(DataIn.GetUInt());
                }
            }

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDanceGroupMember();
        }
    }

    /// <summary>
    /// Announces a new join application. The body is one ApplyMemberInfo record.
    /// </summary>
    public class GameMsg_S2C_NotifyRequestEnterDanceGroup : GameMsgBase
    {
        public ApplyMemberInfo m_ApplyInfo = new ApplyMemberInfo();

        public GameMsg_S2C_NotifyRequestEnterDanceGroup()
            : base(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Decodes into the ApplyMemberInfo created with the message.
            m_ApplyInfo.doDecode(DataIn);

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRequestEnterDanceGroup();
        }
    }

    /// <summary>
    /// Withdraws a pending application. Only the applicant's role id is sent, so the receiver must
    /// match it against its own list.
    /// </summary>
    public class GameMsg_S2C_NotifyRemoveRequestEnter : GameMsgBase
    {
        public uint m_nRoleID;
        
        public GameMsg_S2C_NotifyRemoveRequestEnter()
            : base(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRemoveRequestEnter();
        }
    }

    /// <summary>
    /// Bound to MSG_S2C_UpdateDanceGroupNameNew, not to a type named after the class; it is
    /// recognised by that type id.
    /// </summary>
    public class GameMsg_S2C_ChangeDanceGroupName : GameMsgBase
    {
        public uint m_nRoleID;                      //*!< 角色Id */
        public string m_strDanceGroup = String.Empty;	

        public GameMsg_S2C_ChangeDanceGroupName()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupNameNew)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            // The name follows the role id and is read with GetPerfixString. It starts as
            // String.Empty, so the field is never null before decode.
            m_strDanceGroup = DataIn.GetPerfixString();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupName();
        }
    }

    /**
     * @brief 更新舞团成员信息
     */
    public class GameMsg_S2C_ChangeDanceGroupMemberInfo : GameMsgBase //更新舞团成员信息
    {
        /// <summary>
        /// Bound to MSG_S2C_UpdateDanceGroupTitleNew. It carries a role id and the member's
        /// position.
        /// </summary>
        public uint m_nRoleID;
        public byte m_nPosition;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GameMsg_S2C_ChangeDanceGroupMemberInfo()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNew)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            // The position takes only one byte on the wire, unlike the ushort result codes
            // elsewhere.
            m_nPosition = DataIn.GetByte();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupMemberInfo();
        }
    }

    /// <summary>
    /// Result of answering a single application, paired with the applicant's role id.
    /// </summary>
    public class GameMsg_S2C_ReplyRequestEnterDanceGroupResult : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_nResult;

        public GameMsg_S2C_ReplyRequestEnterDanceGroupResult()
            : base(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The role id comes before the result code on the wire, so reading them the other way
            // round would shift every later value.
            m_nRoleID = DataIn.GetUInt();
            m_nResult = DataIn.GetUShort();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplyRequestEnterDanceGroupResult();
        }
    }

    /// <summary>
    /// Result of answering applications from a list. It adds a count and an allow flag to the role
    /// id and result.
    /// </summary>
    public class GameMsg_S2C_ReplyRequestListEnterDanceGroupResult : GameMsgBase
    {
        public uint m_nRoleId;
        public uint m_nAllowCount;
        public ushort m_nResult;
        public bool m_bAllow;

        public GameMsg_S2C_ReplyRequestListEnterDanceGroupResult()
            : base(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult)
        {
        }

        /**
         * @brief 数据解析
         */
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fields are read in declaration order: roleId, allowCount, result, then the allow
            // flag last via GetBool.
            m_nRoleId = DataIn.GetUInt();
            m_nAllowCount = DataIn.GetUInt();
            m_nResult = DataIn.GetUShort();
            m_bAllow = DataIn.GetBool();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplyRequestListEnterDanceGroupResult();
        }
    }
}
