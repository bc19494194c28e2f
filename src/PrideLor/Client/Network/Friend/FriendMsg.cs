/*
 * Defines the wire format of the client's friend, blacklist, player-search and player-card
 * messages. Each request class copies its public fields into a NetWriteBuffer in a fixed order in
 * doEncode, and each reply class reads its fields back from a NetReadBuffer in doDecode. Reply
 * classes also expose a static CreateMsg factory that returns an empty instance, which doDecode
 * then fills. The record types FriendMsgOnlineInfo and PlayerInfo each decode one entry and are
 * reused by the list replies, which read a two-byte count followed by that many entries. No field
 * carries a tag, so every read and write order must match the server byte for byte, and moving,
 * adding or dropping one field shifts every later field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Network.Mall;
using System;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    /*-------------------------------------------------------------------------------------*/
    // 基本数据结构
    // 好友消息
    public class FriendMsgOnlineInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public string m_strNotes;
        public byte m_nSex;
        public ushort m_nLevel;
        public int m_nLine;
        public string m_strLineName;
        public uint m_nRoomID;
        public byte m_bState;
        public byte m_nRelationType; 
        public byte m_bCallBy;
        public byte m_bCallTo;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public uint m_nOfflineTime;	// 如果玩家不在线 > 0
        public byte m_nRoomType;
        public FriendMsgOnlineInfo()
        {
        }

        /// <summary>
        /// Reads one entry in this order: role id, two prefixed strings, sex, level, line number,
        /// line name, room id, four single-byte fields, the VIP bool and level, offline time and
        /// room type. The list replies call this in a loop on the same buffer, so each call must
        /// consume exactly one entry or the next entry starts mid-record.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strNotes = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nLine = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            m_nRoomID = DataIn.GetUInt();
            m_bState = DataIn.GetByte();
            m_nRelationType = DataIn.GetByte();
            m_bCallBy = DataIn.GetByte();
            m_bCallTo = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_nOfflineTime = DataIn.GetUInt();
            m_nRoomType = DataIn.GetByte();
        }
    }

    /// <summary>
    /// A short player record filled by the search reply. Its layout differs from
    /// FriendMsgOnlineInfo: it reads level before sex and has a constellation byte.
    /// </summary>
    public class PlayerInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public ushort m_nLevel;
        public byte m_nSex;
        public byte m_nConstellation;
        public ushort m_nVIPLevel;

        public PlayerInfo()
        {

        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName= DataIn.GetPerfixString();
            m_nLevel= DataIn.GetUShort();
            m_nSex = DataIn.GetByte();
            m_nConstellation = DataIn.GetByte();
            m_nVIPLevel = DataIn.GetUShort();
        }

    }


    // 搜索项消息
    public class SearchItemInfo
    {
        public byte m_nIndex;
        /// <summary>
        /// Starts as an empty string, so the field is never null before doDecode runs.
        /// </summary>
        public string m_strDesc = string.Empty;

        public SearchItemInfo()
        {

        }

        /// <summary>
        /// Reads a one-byte index followed by one prefixed string.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_strDesc = DataIn.GetPerfixString();
        }
    }
    /*-------------------------------------------------------------------------------------*/
    // 客户端收到的包

    // 发送好友添加的申请到服务器端回复的信息()
    public class GameMsg_C2S_FriendApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_callTo;
        public byte m_callBy;
        public bool m_bInsertMsgBox;

        public GameMsg_C2S_FriendApplication()
            : base(GameMsgType.MSG_C2S_FriendApplication)
        {

        }

        /// <summary>
        /// Writes role id, then m_callTo before m_callBy, then the message-box flag. The accept and
        /// refuse requests write their two call bytes in the opposite order (callBy first), so
        /// values copied between these classes must follow each class's own order.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_callTo);
            DataOut.PutByte(m_callBy);
            DataOut.PutBool(m_bInsertMsgBox);
            return true;
        }
    };
    // 添加到服务器黑名单
    public class GameMsg_C2S_AddBlackFriend : GameMsgBase
    {
        public uint m_nRoleID;
        public GameMsg_C2S_AddBlackFriend()
            : base(GameMsgType.MSG_C2S_AddBlackFriend)
        {

        }

        /// <summary>
        /// The body is only the four-byte role id.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    };

    // 发送添加黑名单失败消息
    public class GameMsg_S2C_AddBlackFriendFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_AddBlackFriendFail()
            : base(GameMsgType.MSG_S2C_AddBlackFriendFail)
        {

        }

        /// <summary>
        /// The whole body is one prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
        /// Factory that returns an empty instance for the caller to fill with doDecode. Each reply
        /// class in this file follows the same pattern.
        /// </summary>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackFriendFail();
        }
    }

    // 发送好友添加的消息到服务器端回复的信息()
    public class GameMsg_S2C_FriendApplication : GameMsgBase
    {
        public bool m_bInsertMsgBox;
        /// <summary>
        /// Created at field initialisation, so doDecode can fill it without a null check.
        /// </summary>
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();
        public GameMsg_S2C_FriendApplication()
            : base(GameMsgType.MSG_S2C_FriendApplication)
        {

        }

        /// <summary>
        /// The friend record comes first and the box flag last. FriendMsgInfo.doDecode must consume
        /// exactly its own bytes for the flag to be read from the right offset.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            m_bInsertMsgBox = DataIn.GetBool();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FriendApplication();
        }
    };

    // 发送好友添加的申请成功()
    public class GameMsg_S2C_SendFriendApplySuc : GameMsgBase
    {
        public string m_strName;
        public GameMsg_S2C_SendFriendApplySuc ()
            : base (GameMsgType.MSG_S2C_FriendApplicationSuc)
        {
 
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendApplySuc();
        }
    }

    // 发送好友添加的申请失败()
    public class GameMsg_S2C_SendFriendApplyFail : GameMsgBase
    {
        /// <summary>
        /// Line number sent along with the failure. It is read after the error string.
        /// </summary>
        public int m_Line;
        public string m_strError = string.Empty;
        public GameMsg_S2C_SendFriendApplyFail()
            : base(GameMsgType.MSG_S2C_FriendApplicationFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Unlike most failure replies, this one has a second field. The string must be read
            // before the int.
            m_strError = DataIn.GetPerfixString();
            m_Line = DataIn.GetInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendApplyFail();
        }
    }

    // 服务器端返回InfoList
    public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
    {
        public List<FriendMsgOnlineInfo> m_FriendList;
        public ushort m_nFrindCount;

        /// <summary>
        /// A new instance has no list yet, so the null check always passes and every instance
        /// starts with an empty list and a zero count.
        /// </summary>
        public GameMsg_S2C_GetFrindInfoListResult()
            : base(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt)
        {
            if (m_FriendList == null)
            {
                m_FriendList = new List<FriendMsgOnlineInfo>();
            }
            m_nFrindCount = 0;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFrindInfoListResult();
        }

        /// <summary>
        /// Reads a two-byte count and then that many entries, appending them to m_FriendList. The
        /// list is not cleared, so decoding the same instance twice would leave both batches in it.
        /// A count of 0 leaves the list empty; the largest count is 65535. After one decode on a
        /// fresh instance, m_nFrindCount equals m_FriendList.Count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataOut)
        {
            m_nFrindCount = DataOut.GetUShort();
            for (uint i = 0; i < m_nFrindCount; ++i)
            {
                FriendMsgOnlineInfo MsgOnlineInfo = new FriendMsgOnlineInfo();
                MsgOnlineInfo.doDecode(DataOut);
                // The entry has already been read from the buffer before this check, so the offset
                // stays right even if the add were skipped.
                if (m_FriendList != null)
                {
                    m_FriendList.Add(MsgOnlineInfo);
                }
            }
            return true;
        }
    };

    // 同意
    public class GameMsg_C2S_AcceptApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nCallBy;
        public byte m_nCallTo;

        public GameMsg_C2S_AcceptApplication()
            : base(GameMsgType.MSG_C2S_AcceptApplication)
        {
        }

        /// <summary>
        /// Same body as the refuse request: role id, then m_nCallBy, then m_nCallTo.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nCallBy);
            DataOut.PutByte(m_nCallTo);
            return true;
        }

    };

    // 拒绝
    public class GameMsg_C2S_RefuseApplication : GameMsgBase
    {
        public uint m_nRoleId;
        public byte m_nCallBy;
        public byte m_nCallTo;

        public GameMsg_C2S_RefuseApplication()
            : base(GameMsgType.MSG_C2S_RefuseApplication)
        {

        }

        /// <summary>
        /// The layout matches the accept request exactly; only the message type passed to the base
        /// constructor differs.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutByte(m_nCallBy);
            DataOut.PutByte(m_nCallTo);
            return true;
        }
    };

    // 同意成功
    public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_AcceptApplicationSuc()
            : base(GameMsgType.MSG_S2C_AcceptApplicationSuc)
        {

        }

        /// <summary>
        /// The body is one FriendMsgInfo, decoded by that type's own doDecode. It is a different
        /// record from the FriendMsgOnlineInfo used by the list replies.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationSuc();
        }
    };

    // 同意失败
    public class GameMsg_S2C_AcceptApplicationFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_AcceptApplicationFail()
            : base(GameMsgType.MSG_S2C_AcceptApplicationFail)
        {
        }

        /// <summary>
        /// One prefixed error string and nothing else.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public   GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationFail();
        }
    };

    // 拒绝成功
    public class GameMsg_S2C_RefuseApplicaionSuc : GameMsgBase
    {
        public uint m_nRoleID;
        public GameMsg_S2C_RefuseApplicaionSuc()
            : base(GameMsgType.MSG_S2C_RefuseApplicationSuc)
        {
        }

        /// <summary>
        /// Returns only the role id of the refused applicant.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaionSuc();
        }
    };

    // 发送删除某个好友的消息
    public class GameMsg_C2S_RemoveFriend : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_C2S_RemoveFriend()
            : base(GameMsgType.MSG_C2S_RemoveFriend)
        {
        }

        /// <summary>
        /// The body is the single role id to remove.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            return true;
        }
    };

    // 发送删除某个好友的消息成功
    public class GameMsg_S2C_RemoveFriendSuc : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_S2C_RemoveFriendSuc()
            : base(GameMsgType.MSG_S2C_RemoveFriendSuc)
        {
        }

        /// <summary>
        /// Echoes back only the removed role id.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveFriendSuc();
        }
    };

    // 发送删除某个好友的消息失败
    public class GameMsg_S2C_RemoveFriendFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_RemoveFriendFail()
            : base(GameMsgType.MSG_S2C_RemoveFriendFail)
        {
        }

        /// <summary>
        /// One prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveFriendFail();
        }
    };

    // 拒绝失败
    public class GameMsg_S2C_RefuseApplicaionFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_RefuseApplicaionFail()
            : base(GameMsgType.MSG_S2C_RefuseApplicationFail)
        {
        }

        /// <summary>
        /// The error string starts empty, so it is not null even if decoding never runs.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaionFail();
        }
    };

    // 添加黑名单请求
    public class GameMsg_C2S_AddBlackList : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_C2S_AddBlackList()
            : base(GameMsgType.MSG_C2S_AddBlackList)
        {
        }

        /// <summary>
        /// Same body as GameMsg_C2S_AddBlackFriend, a single role id. Only the message type set in
        /// the constructor tells the two requests apart.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            return true;
        }
    };

    // 添加黑名单成功
    public class GameMsg_S2C_AddBlackListSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();
        public GameMsg_S2C_AddBlackListSuc()
            : base(GameMsgType.MSG_S2C_AddBlackListSuc)
        {
        }

        /// <summary>
        /// Success carries a full FriendMsgInfo record rather than just an id, so the entry's
        /// details arrive with the reply.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackListSuc();
        }
    };

    // 失败
    public class GameMsg_S2C_AddBlackListFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_AddBlackListFail()
            : base(GameMsgType.MSG_S2C_AddBlackListFail)
        {
        }

        /// <summary>
        /// One prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackListFail();
        }
    };

    // 删除黑名单
    public class GameMsg_C2S_RemoveBlackList : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_C2S_RemoveBlackList()
            : base(GameMsgType.MSG_C2S_RemoveBlackList)
        {
        }

        /// <summary>
        /// The body is the single role id to take off the blacklist.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            return true;
        }
    };
    // 删除黑名单成功
    public class GameMsg_S2C_RemoveBlackListSuc : GameMsgBase
    {

        public uint m_nRoleId;
        public GameMsg_S2C_RemoveBlackListSuc()
            : base(GameMsgType.MSG_S2C_RemoveBlackListSuc)
        {

        }

        /// <summary>
        /// Only the role id comes back.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveBlackListSuc();
        }
    };
    // 失败
    public class GameMsg_S2C_RemoveBlackListFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_RemoveBlackListFail()
            : base(GameMsgType.MSG_S2C_RemoveBlackListFail)
        {
        }

        /// <summary>
        /// One prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveBlackListFail();
        }
    };

    // 好友列表更新消息
    public class GameMsg_S2C_UpdateFriendInfo : GameMsgBase
    {
        /// <summary>
        /// Uses the same FriendMsgOnlineInfo record as the list replies, so one update decodes
        /// exactly like one list entry.
        /// </summary>
        public FriendMsgOnlineInfo m_FriendInfo = new FriendMsgOnlineInfo();
        public GameMsg_S2C_UpdateFriendInfo()
            : base(GameMsgType.MSG_S2C_UpdateFriendInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateFriendInfo();
        }
    };

    // 好友申请已被同意
    public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_NotifyHasBeenAccepted()
            : base(GameMsgType.MSG_S2C_NotityHasBeenAccepted)
        {
        }

        /// <summary>
        /// The body is a single FriendMsgInfo record, like the accept-success reply.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyHasBeenAccepted();
        }
    };

    // 请求好友信息
    public class GameMsg_C2S_AskPlayerInfo : GameMsgBase
    {
        public uint m_nRoleID;
        
        public GameMsg_C2S_AskPlayerInfo()
            :base(GameMsgType.MSG_C2S_GetRoleInfo)
        {
            // Defaults to 0, so an unset request sends role id 0.
            m_nRoleID = 0;
        }

        /// <summary>
        /// When DataOut is null nothing is written, but the method still returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nRoleID);
            }
            return true;
        }
    }

    // 服务器回复好友信息
    public class GameMsg_S2C_AskPlayInfo : GameMsgBase
    {
        /// <summary>
        /// Created at field initialisation; doDecode writes into this instance and adds to its
        /// lists.
        /// </summary>
        public PlayerCardInfo pPlayerCardInfo = new PlayerCardInfo();

        public GameMsg_S2C_AskPlayInfo()
            : base(GameMsgType.MSG_S2C_GetRoleInfo)
        {
        }

        /// <summary>
        /// Reads the player card in one fixed sequence: profile fields, three counted id lists, two
        /// nested byte blocks, an optional pet, dance-group and couple fields, two counted medal
        /// lists and four closing totals. Each later field depends on every earlier one consuming
        /// its exact byte count, so a change in any nested decoder shifts the rest of the card. If
        /// DataIn or the card is null, nothing is read and true is still returned.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null && pPlayerCardInfo !=null)
            {
                pPlayerCardInfo.m_nRoleID = DataIn.GetUInt();
                pPlayerCardInfo.m_strName = DataIn.GetPerfixString();
                pPlayerCardInfo.m_nSex = DataIn.GetByte();
                pPlayerCardInfo.m_strBirthDay = DataIn.GetPerfixString();
                pPlayerCardInfo.m_nConstellation = DataIn.GetByte();
                pPlayerCardInfo.m_strSign = DataIn.GetPerfixString();
                pPlayerCardInfo.m_bSkin = DataIn.GetByte ();
                pPlayerCardInfo.m_bVip = DataIn.GetByte ();
                pPlayerCardInfo.m_nLev = DataIn.GetUShort();
                pPlayerCardInfo.m_nTitle = DataIn.GetUShort();
                pPlayerCardInfo.m_nRenQi = DataIn.GetUInt();
                pPlayerCardInfo.m_nSocial = DataIn.GetUInt();
                pPlayerCardInfo.m_nExp = DataIn.GetUInt();
                pPlayerCardInfo.m_nLineId = DataIn.GetInt ();
                pPlayerCardInfo.m_strLineName = DataIn.GetPerfixString();
                // Room id is read as two bytes here, whereas FriendMsgOnlineInfo reads its room id
                // as four. The width must match what this message carries.
                pPlayerCardInfo.m_nRoomId = DataIn.GetUShort();
                pPlayerCardInfo.m_nState = DataIn.GetByte();

                // Counted list: a two-byte count and then that many four-byte item ids, appended
                // to m_ListEquip. With a count of 0, only the two count bytes are consumed.
                ushort nEquipNums = DataIn.GetUShort();
                if(nEquipNums > 0)
                {
                    for(ushort num =0; num < nEquipNums; num ++)
                    {
                        uint itemId = DataIn.GetUInt();
                        pPlayerCardInfo.m_ListEquip.Add(itemId);
                    }
                }

                // Same counted layout for the desire list. It must be read after the equipment
                // list and before the VIP byte.
                ushort nDesireNums = DataIn.GetUShort();
                if(nDesireNums > 0)
                {
                    for(int i =0; i < nDesireNums; i++)
                    {
                        uint itemId = DataIn.GetUInt();
                        pPlayerCardInfo.m_ListDesire.Add(itemId);
                    }
                }

                pPlayerCardInfo.m_nVipLev = DataIn.GetByte();

                pPlayerCardInfo.m_nIntegral = DataIn.GetUInt();

                // Counted list of achievement ids. The local name aside, each entry is one
                // four-byte id appended to m_ListAch.
                ushort m_AchChanged = DataIn.GetUShort();
                if(m_AchChanged > 0)
                {
                    for(int i=0; i < m_AchChanged; i++)
                    {
                        uint AchId = DataIn.GetUInt();
                        pPlayerCardInfo.m_ListAch.Add(AchId);
                    }
                }

                // The item block is wrapped twice. The outer block read from DataIn gets its own
                // NetReadBuffer, and the inner block read from that buffer becomes m_ItemPacket.
                // If either read returns null, m_ItemPacket keeps whatever it held before.
                byte[] itemPacketRaw = DataIn.GetFixLenBytes();
                if(itemPacketRaw != null)
                {
                    NetReadBuffer tmpItemPacket = new NetReadBuffer(itemPacketRaw);
                    // Moves the readable end to the full buffer length so that the inner
                    // GetFixLenBytes can reach the whole outer block.
                    tmpItemPacket.setMaxDataPostion(tmpItemPacket.getMaxBufferLen());
                    byte[] realItemPacketRaw = tmpItemPacket.GetFixLenBytes();

                    if(realItemPacketRaw != null)
                    {
                        pPlayerCardInfo.m_ItemPacket = new NetReadBuffer(realItemPacketRaw);
                    }
                }

                // The gene block uses the same two-step unwrapping as the item block, and its
                // inner bytes become m_GenePacket. It must be read after the item block.
                byte[] genePacketRaw = DataIn.GetFixLenBytes();
                if (genePacketRaw != null)
                {
                    NetReadBuffer tmpGeneKnapsack = new NetReadBuffer(genePacketRaw);
                    tmpGeneKnapsack.setMaxDataPostion(tmpGeneKnapsack.getMaxBufferLen());
                    byte[] realGeneKnapsack = tmpGeneKnapsack.GetFixLenBytes();

                    if (realGeneKnapsack != null)
                    {
                        pPlayerCardInfo.m_GenePacket = new NetReadBuffer(realGeneKnapsack);
                    }
                }
                
                // 宠物信息
                pPlayerCardInfo.m_bHasPet = DataIn.GetBool();
                // The pet and its skills are on the wire only when the flag is true; the skill
                // record directly follows the pet record. When the flag is false, nothing more is
                // consumed here and m_PlayerPet and m_PlayerPetSkill are left unchanged.
                if (pPlayerCardInfo.m_bHasPet)
                {
                    pPlayerCardInfo.m_PlayerPet = new PlayerPet();
                    pPlayerCardInfo.m_PlayerPet.DoDecode(DataIn);
                    pPlayerCardInfo.m_PlayerPetSkill = new PlayerPetSkill();
                    pPlayerCardInfo.m_PlayerPetSkill.DoDecode(DataIn);
                }
                // Seven fixed fields follow the optional pet block in this order: group id, group
                // name, couple role id, couple name, two four-byte values and a second role id.
                pPlayerCardInfo.m_nDanceGroupId = DataIn.GetUInt();
                pPlayerCardInfo.m_strDanceGroup = DataIn.GetPerfixString();
                pPlayerCardInfo.m_nCoupleRoleId = DataIn.GetUInt();
                pPlayerCardInfo.m_strCoupleRoleName = DataIn.GetPerfixString();
                pPlayerCardInfo.m_nCoupleDate = DataIn.GetUInt();
                pPlayerCardInfo.m_nWeddingDate = DataIn.GetUInt();
                pPlayerCardInfo.m_nSmallRoleId = DataIn.GetUInt();

                // 勋章信息
                ushort nCount = DataIn.GetUShort();
                // Active medals: a two-byte count and then that many MedalInfoCardKeys records,
                // each decoded by its own doDecode.
                for (int i = 0; i < nCount; ++i) // activeMedals
                {
                    MedalInfoCardKeys m = new MedalInfoCardKeys();
                    m.doDecode(DataIn);
                    pPlayerCardInfo.m_listActiveMedals.Add(m);
                }
                // nCount is reused for the shown-medal list, which has the same layout and
                // immediately follows the active list.
                nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)// showMedals
                {
                    MedalInfoCardKeys m = new MedalInfoCardKeys();
                    m.doDecode(DataIn);
                    pPlayerCardInfo.m_listShowMedals.Add(m);
                }
                // Four four-byte totals close the card; nothing is read after m_FashionValue.
                pPlayerCardInfo.m_nMedalScore = DataIn.GetUInt();// medalScore
                pPlayerCardInfo.m_nCollect = DataIn.GetUInt();
                pPlayerCardInfo.m_nBrilliant = DataIn.GetUInt();
                pPlayerCardInfo.m_FashionValue = DataIn.GetUInt();
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AskPlayInfo();
        }
    }


    // //添加愿望清单
    public class GameMsg_C2S_SendFriendDesire : GameMsgBase
    {
        public uint m_nFriendRoleID;
        public byte m_nFirstUseChange;
        public string m_strInfo;
        /// <summary>
        /// Goods keyed by their m_nType. AddGood keeps at most one good per type.
        /// </summary>
        public XQHashtable m_aGoodMap = new XQHashtable();

        public GameMsg_C2S_SendFriendDesire()
            : base(GameMsgType.MSG_C2S_SendFriendDesire)
        {
            // Defaults mean an untouched request encodes role 0, flag 0, a zero good count and an
            // empty info string.
            m_nFriendRoleID = 0;
            m_nFirstUseChange = 0;
            m_strInfo = string.Empty;
        }

        /// <summary>
        /// Writes role id, flag byte, a two-byte good count, each good's own encoding, and the info
        /// string last. A null value in the map makes the method return false after the count and
        /// the earlier goods have already been written, so a false result leaves a partial body in
        /// DataOut. A null DataOut also returns false.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(m_nFriendRoleID);
                DataOut.PutByte(m_nFirstUseChange);
                // The count is written before the goods and must equal the number of goods that
                // follow, since the reader relies on it to find the info string.
                DataOut.PutUShort((ushort)m_aGoodMap.Count);
                if (m_aGoodMap.Count > 0)
                {
                    foreach (uint key in m_aGoodMap.Keys)
                    {
                        PeddleGood tmpValue = (PeddleGood)m_aGoodMap[key];

                        if (tmpValue != null)
                        {
                            tmpValue.doEncode(DataOut);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                DataOut.PutString(m_strInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts a good only if it is non-null, has a type above 0, and its type is not yet a
        /// key. For example, adding goods of types 2, 5 and 2 stores two of them and the third call
        /// returns false. Because AddGood rejects null, a null value can only reach doEncode
        /// through direct writes to the public map.
        /// </summary>
        public bool AddGood(PeddleGood aGood)
        {
            if (aGood != null && aGood.m_nType > 0 && (!m_aGoodMap.Contains(aGood.m_nType)))
            {
                m_aGoodMap.Add(aGood.m_nType, aGood);
                return true;
            }
            return false;
        }

    }

    // //添加愿望清单等待二次确认
    public class GameMsg_S2C_SendFriendDesireSec : GameMsgBase
    {

        public uint m_nRoleID;
        public uint m_nItemID;

        public GameMsg_S2C_SendFriendDesireSec()
            : base(GameMsgType.MSG_S2C_SendFriendDesireSec)
        {

        }

        /// <summary>
        /// Reads the role id, then the item id, both four bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataOut)
        {
            m_nRoleID = DataOut.GetUInt();
            m_nItemID = DataOut.GetUInt();
            return true;
        }


        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendDesireSec();
        }

    }

    // //添加愿望清单失败
    public class GameMsg_S2C_SendFriendDesireFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_SendFriendDesireFail()
            : base(GameMsgType.MSG_S2C_SendFriendDesireFail)
        {

        }

        /// <summary>
        /// One prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataOut)
        {
            m_strError = DataOut.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendDesireFail();
        }
    }

    // 有人把你删除了
    public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
    {
        public uint m_nRoleId;

        public GameMsg_S2C_HasBeenRemovedFriend()
            : base(GameMsgType.MSG_S2C_HasBeenRemovedFriend)
        {

        }

        /// <summary>
        /// Carries only the role id of the player involved.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HasBeenRemovedFriend();
        }
    }

    // 有人把你删除黑名单
    public class GameMsg_S2C_HasBeenRemovedBlackList : GameMsgBase
    {
        public uint m_nRoleId;
        public GameMsg_S2C_HasBeenRemovedBlackList()
            : base(GameMsgType.MSG_S2C_HasBeenRemovedBlackList)
        {

        }
        /// <summary>
        /// Carries only a role id, the same layout as the removed-friend notice.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HasBeenRemovedBlackList();
        }
    }

    // 服务器发来的消息
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoSuc : GameMsgBase
    {
        public byte m_nListType;
        public ushort m_Count;
        public List<FriendMsgOnlineInfo> list;

        public GameMsg_S2C_GetTempListPlayerOnlineInfoSuc()
            : base(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc)
        {
            // A new instance has no list yet, so this always creates an empty one.
            if (list == null)
            {
                list = new List<FriendMsgOnlineInfo>();
            }
        }

        /// <summary>
        /// Reads the list-type byte first, then a two-byte count and that many online entries.
        /// Entries are appended to the list without clearing it first.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nListType = DataIn.GetByte();
            m_Count = DataIn.GetUShort();
            for (int i = 0; i < m_Count; ++i)
            {
                FriendMsgOnlineInfo MsgOnlineInfo = new FriendMsgOnlineInfo();
                MsgOnlineInfo.doDecode(DataIn);
                list.Add(MsgOnlineInfo);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoSuc();
        }
    };

    // 服务器没发来的消息
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoFail : GameMsgBase
    {
        public byte m_nListType;
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetTempListPlayerOnlineInfoFail()
            : base(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Here the list-type byte comes before the error string, whereas the
            // friend-application failure reads its string first.
            m_nListType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoFail();
        }
    }

    // 服务器发来的黑名单消息
    public class GameMsg_S2C_GetBlackListOnlineInfoSuc : GameMsgBase
    {
        public ushort m_Count;
        public List<FriendMsgOnlineInfo> list;

        public GameMsg_S2C_GetBlackListOnlineInfoSuc()
            : base(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc)
        {
            // Always creates the empty list for a new instance.
            if (list == null)
            {
                list = new List<FriendMsgOnlineInfo>();
            }
        }

        /// <summary>
        /// Same layout as the temp-list reply but without the leading list-type byte: a count, then
        /// that many FriendMsgOnlineInfo entries.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Count = DataIn.GetUShort();
            for (int i = 0; i < m_Count; ++i)
            {
                FriendMsgOnlineInfo MsgOnlineInfo = new FriendMsgOnlineInfo();
                MsgOnlineInfo.doDecode(DataIn);
                list.Add(MsgOnlineInfo);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlackListOnlineInfoSuc();
        }
    };

    // 服务器没发来的黑名单消息
    public class GameMsg_S2C_GetBlackOnlineInfoFai : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetBlackOnlineInfoFai()
            : base(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // One prefixed error string.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlackOnlineInfoFai();
        }
    }

    // 服务器返回黑名单
    public class GameMsg_S2C_BlackList : GameMsgBase
    {
        /// <summary>
        /// Holds FriendInfo objects built from the decoded records, not the wire records
        /// themselves.
        /// </summary>
        public List<FriendInfo> m_BlackList = new List<FriendInfo>();

        public GameMsg_S2C_BlackList()
            : base(GameMsgType.MSG_S2C_BlackList)
        {
        }

        /// <summary>
        /// Each entry is decoded as a FriendMsgInfo and then copied into a new FriendInfo through
        /// SetFriendMsgInfo. Counting size down to zero reads exactly size entries, or none when it
        /// is 0.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort size = DataIn.GetUShort();
            for (; size > 0; size--)
            {

                FriendMsgInfo msg = new FriendMsgInfo();
                msg.doDecode(DataIn);
                FriendInfo info = new FriendInfo();
                info.SetFriendMsgInfo(msg);
                m_BlackList.Add(info);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlackList();
        }
    };

    // 获取黑名单的详细信息
    public class GameMsg_C2S_GetBlackListOnlineInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBlackListOnlineInfo()
            : base(GameMsgType.MSG_C2S_GetBlackListOnlineInfo)
        {
        }

        /// <summary>
        /// Writes nothing to DataOut; the request is told apart only by the message type passed to
        /// the base constructor.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    };

    // 获取临时列表

    public class GameMsg_C2S_GetTempListPlayerOnlineInfo : GameMsgBase
    {
        public byte m_nListType;
        public GameMsg_C2S_GetTempListPlayerOnlineInfo()
            : base(GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo)
        {
        }

        /// <summary>
        /// The body is one list-type byte. The temp-list success and failure replies also begin
        /// with a list-type byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nListType);
            return true;
        }
    };

    //查找玩家
    public class GameMsg_C2S_FindPlayer : GameMsgBase
    {
        public byte m_nFindFriendTypeIndex;
        public uint m_nFindRoleID;
        public string m_strFindRoleName = string.Empty;
        public byte m_nFindLevelIndex;
        public byte m_nFindSexIndex;
        public byte m_nFindAgeIndex;
        public byte m_nFindConstellationIndex;

        public GameMsg_C2S_FindPlayer()
            : base(GameMsgType.MSG_C2S_FindPlayer)
        {
        }

        /// <summary>
        /// Always writes all seven fields in this order, whatever value m_nFindFriendTypeIndex
        /// holds. Because m_strFindRoleName starts empty, the string write has a value even when no
        /// name was set.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nFindFriendTypeIndex);
            DataOut.PutUInt(m_nFindRoleID);
            DataOut.PutString(m_strFindRoleName);
            DataOut.PutByte(m_nFindLevelIndex);
            DataOut.PutByte(m_nFindSexIndex);
            DataOut.PutByte(m_nFindAgeIndex);
            DataOut.PutByte(m_nFindConstellationIndex);
            return true;
        }

    }

    /// <summary>
    /// Request carrying a role id followed by a notes string. m_strNotes has no initial value,
    /// unlike the search request's name field.
    /// </summary>
    public class GameMsg_C2S_ReworkFriendNotes : GameMsgBase
    {
        public uint m_nSelectRoleID;
        public string m_strNotes;

        public GameMsg_C2S_ReworkFriendNotes()
            : base(GameMsgType.MSG_C2S_ReworkFriendNotes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSelectRoleID);
            DataOut.PutString(m_strNotes);
            return true;
        }
    }

    // 查找玩家返回
    public class GameMsg_S2C_FindPlayerResult : GameMsgBase
    {
        public List<PlayerInfo> list = new List<PlayerInfo>();

        public GameMsg_S2C_FindPlayerResult()
            : base(GameMsgType.MSG_S2C_FindPlayerResult)
        {
        }

        /// <summary>
        /// Reads a two-byte count and then that many PlayerInfo records. A count of 0 yields an
        /// empty list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort size = DataIn.GetUShort();
            for (int i = 0; i < size; i++)
            {
                PlayerInfo info = new PlayerInfo();
                info.doDecode(DataIn);
                list.Add(info);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerResult();
        }
    };

    // 查找玩家失败
    public class GameMsg_S2C_FindPlayerFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        /// <summary>
        /// Signed four-byte value sent with the failure.
        /// </summary>
        public int m_coolTime;

        public GameMsg_S2C_FindPlayerFail()
            : base(GameMsgType.MSG_S2C_FindPlayerFail)
        {

        }

        /// <summary>
        /// The error string is read before the four-byte m_coolTime.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_coolTime = DataIn.GetInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerFail();
        }
    };
}
