/*
 * Mail protocol messages for the client. Requests (C2S) write their fields with doEncode and
 * replies (S2C) read theirs with doDecode, and both kinds return false when handed a null buffer
 * instead of touching it. MailBaseInfo decodes the summary header of one mail; MailInfo decodes
 * that header first and then the body and, only when the header reports attachments, a counted
 * list of MailItem records. The mailbox reply decodes summaries into a table keyed by mail ID and
 * may also carry one full MailInfo, while the detail request and reply fetch a full mail by ID.
 * Reads must follow the server's write order because the buffer has no field tags.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

using System.Security.Cryptography;

namespace PrideLor.Client.Network.Mail
{
    #region 基础包定义

    /// <summary>
    /// Summary header shared by list entries and full mails; MailInfo extends it, so both decode
    /// the same leading fields.
    /// </summary>
    public class MailBaseInfo
    {
        public long m_nMailID=0;        // 该封邮件在DB里的ID
        public string m_strSenderName = string.Empty; // 邮件发送者
        public string m_strTitle = string.Empty;      // 邮件标题
        public uint m_nSendTime=0;            // 邮件发送时间
        public byte m_bRead=0;                // 邮件是否已读
        public byte m_nHasItem;             // 邮件里是否有附件, 0－无，1－有
        public int m_nMoney;              //金钱
        public int m_BindingMB;           //绑定魔币兑换（*100）
        public uint m_nExpTime;               // 邮件过期时间
        public uint m_nSenderID;              // 邮件发送者的ID

        /// <summary>
        /// Reads, in order, an Int64 ID, sender and title with GetPerfixString, the uint send time,
        /// the read and attachment bytes, two ints, then the expiry and sender uints. A null buffer
        /// returns false and leaves every field at its default.
        /// </summary>
        public virtual bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nMailID = DataIn.GetInt64();
                m_strSenderName = DataIn.GetPerfixString();
                m_strTitle = DataIn.GetPerfixString();
                m_nSendTime = DataIn.GetUInt();
                m_bRead = DataIn.GetByte();
                m_nHasItem = DataIn.GetByte();
                m_nMoney = DataIn.GetInt();
                m_BindingMB = DataIn.GetInt();
                m_nExpTime = DataIn.GetUInt();
                m_nSenderID = DataIn.GetUInt();

                return true;
            }
            return false;
        }
    };

    public class MailInfo : MailBaseInfo
    {
        public string m_strContent = string.Empty; // 邮件正文
        public XQHashtable m_mapItems = new XQHashtable(); // 邮件附件物品信息

        public MailInfo() { }

        /// <summary>
        /// The base header is decoded first because m_nHasItem, read there, decides whether the
        /// attachment block exists; if the base fails, this returns false before any body bytes are
        /// read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (false == base.doDecode(DataIn))
            {
                return false;
            }

            if (DataIn != null)
            {
                // 邮件正文
                m_strContent = DataIn.GetPerfixString(); 

                // 附件
                if (m_nHasItem > 0)
                {
                    // When m_nHasItem is 0, no item count is read at all, so the server must not
                    // send one; any nonzero value means a ushort count follows.
                    ushort nItemCount = DataIn.GetUShort(); // 物品个数
                    if (nItemCount > 0)
                    {
                        for (ushort i = 0; i < nItemCount; i++)
                        {
                            MailItem item = new MailItem();
                            if (item != null)
                            {
                                item.doDecode(DataIn);
                                // Every record is decoded so the buffer advances, but only items
                                // with a type above 0 are stored. For example, records with types
                                // 5, 0 and 7 leave two entries, keyed 5 and 7.
                                if (item.m_nType > 0)
                                {
                                    // The table is keyed by item type, so lookups go by type
                                    // rather than by position in the stream.
                                    m_mapItems.Add(item.m_nType, item);
                                }
                            }
                        }
                    }
                }

                return true;
            }
            return false;
        }
    };

    /// <summary>
    /// 邮件附带的物品信息
    /// </summary>
    public class MailItem
    {
        public uint m_nType;      // 物品类型ID
        public ushort m_nCount;       // 物品个数
        public int m_nValiodTime;         // 物品时限
        public byte m_nState;             // 是否有效，1为有效；0为无效

        public MailItem() { }

        /// <summary>
        /// Writes the same four fields in the same order and widths that doDecode reads: uint,
        /// ushort, int, byte.
        /// </summary>
        public bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(this.m_nType);
                DataOut.PutUShort(this.m_nCount);
                DataOut.PutInt(this.m_nValiodTime);
                DataOut.PutByte(this.m_nState);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of doEncode; returns false without reading anything on a null buffer.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                this.m_nType = DataIn.GetUInt();
                this.m_nCount = DataIn.GetUShort();
                this.m_nValiodTime = DataIn.GetInt();
                this.m_nState = DataIn.GetByte();

                return true;
            }
            return false;
        }
    };
    #endregion

    #region 邮箱列表

    public class GameMsg_C2S_GetMailBox : GameMsgBase
    {
        public ushort nPage; // 分页（从0开始）

        public GameMsg_C2S_GetMailBox() : base(GameMsgType.MSG_C2S_GETMAILBOX) { nPage = 0; }

        /// <summary>
        /// Sends only the ushort page number.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUShort(nPage);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_GetMailBox(); }
    };

    public class GameMsg_S2C_GetMailBox : GameMsgBase
    {
        public XQHashtable aMailMap = new XQHashtable(); // 邮件列表，不包含正文和附件
        public MailInfo aFirstMail;         // 第一封邮件的详细信息，后面的邮件需要通过MSG_C2S_GETMAILINFO来获取

        public GameMsg_S2C_GetMailBox() : base(GameMsgType.MSG_S2C_GETMAILBOX) { }

        /// <summary>
        /// Reads a ushort count and that many MailBaseInfo headers, keeping only those with an ID
        /// above 0. The detail flag and the optional first mail are read only when the count is
        /// nonzero. With a count of 0, the method returns true with an empty map and aFirstMail
        /// left null.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                ushort nCount = DataIn.GetUShort();
                if (nCount > 0)
                {
                    // The loop counts down only to repeat nCount times; headers are still taken in
                    // stream order.
                    for (ushort i = nCount; i > 0; i--)
                    {
                        MailBaseInfo info = new MailBaseInfo();
                        if (info != null)
                        {
                            info.doDecode(DataIn);
                            // Headers with an ID of 0 or less are consumed from the stream but not
                            // added to the map.
                            if (info.m_nMailID > 0)
                            {
                                aMailMap.Add(info.m_nMailID, info);
                            }
                        }
                    }
                    byte nHasDetail = DataIn.GetByte(); // 是否包含第一封邮件的详细信息
                    // Any nonzero flag byte means a full MailInfo follows; otherwise aFirstMail
                    // stays null.
                    if (nHasDetail > 0)
                    {
                        aFirstMail = new MailInfo();
                        aFirstMail.doDecode(DataIn);
                    }
                }
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetMailBox(); }
    };
    #endregion

    #region 邮件详细信息

    public class GameMsg_C2S_GetMailInfo : GameMsgBase
    {
        public long nMailID; // 要查询的邮件ID

        public GameMsg_C2S_GetMailInfo() : base(GameMsgType.MSG_C2S_GETMAILINFO) { nMailID = 0; }

        /// <summary>
        /// Sends the ID as Int64, matching the Int64 read in MailBaseInfo.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt64(nMailID);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_GetMailInfo(); }
    };

    public class GameMsg_S2C_GetMailInfo : GameMsgBase
    {
        public byte nResult; // 操作结果，0－成功，1－失败
        public MailInfo aMailInfo = new MailInfo(); // 邮件的详细信息

        public GameMsg_S2C_GetMailInfo() : base(GameMsgType.MSG_S2C_GETMAILINFO) { nResult = 0; }

        /// <summary>
        /// A result of 0 means a full MailInfo follows, and the return value is that decode's
        /// result. Any other result returns true without reading more, leaving aMailInfo as the
        /// empty instance created with the message.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nResult = DataIn.GetByte();
                if (0 == nResult) // 成功
                {
                    if ((aMailInfo != null) && aMailInfo.doDecode(DataIn))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetMailInfo(); }
    };
    #endregion
    public class GameMsg_C2S_SendMail : GameMsgBase
    {
        public uint nReceiverID;    // 邮件接收者角色ID
        public string strReceiverName;  // 邮件接收者角色名称
        public string strTitle; // 邮件标题
        public string strContent; // 邮件正文

        public GameMsg_C2S_SendMail() : base(GameMsgType.MSG_C2S_SENDMAIL)
        {
            nReceiverID = 0;
            strReceiverName = string.Empty;
            strTitle = string.Empty;
            strContent = string.Empty;
        }

        /// <summary>
        /// Writes the uint receiver ID, then the receiver name, title and body with PutString, in
        /// that order; the constructor sets all three strings to empty rather than null.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUInt(this.nReceiverID);
                DataOut.PutString(this.strReceiverName);
                DataOut.PutString(this.strTitle);
                DataOut.PutString(this.strContent);

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_SendMail(); }
    }; 

    #region 发送邮件

    public class GameMsg_S2C_SendMail : GameMsgBase
    {
        public byte nResult; // 发送邮件操作结果: 0-成功，1-失败
        public GameMsg_S2C_SendMail() : base(GameMsgType.MSG_S2C_SENDMAIL) { nResult = 0; }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                this.nResult = DataIn.GetByte();

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SendMail(); }
    };
    #endregion

    #region 删除邮件

    public class GameMsg_C2S_DeleteMail : GameMsgBase
    {
        public List<long> aListMailID;  // 要删除的邮件ID列表
        public GameMsg_C2S_DeleteMail() : base(GameMsgType.MSG_C2S_DELETEMAIL) { }

        /// <summary>
        /// A null list is sent as count 0 with no IDs. The count is cast to ushort, so 65536 IDs
        /// become a count of 0 and 65537 become 1, and only that many IDs are written.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            ushort nSize = 0;
            if (aListMailID != null)
            {
                nSize = (ushort)aListMailID.Count;
            }

            // The count is computed before the null-buffer check, but nothing is written unless
            // DataOut is present.
            if(DataOut != null)
            {
                DataOut.PutUShort(nSize);
                if (nSize > 0)
                {
                    for (int i = 0; i < nSize; i++)
                    {
                        DataOut.PutInt64(aListMailID[i]);
                    }
                }
                return true;
            }
            
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_DeleteMail(); }
    }; 

    public class GameMsg_S2C_DeleteMail : GameMsgBase
    {
        public byte nResult; // 删除邮件操作结果: 0-成功，1-失败
        public GameMsg_S2C_DeleteMail() : base(GameMsgType.MSG_S2C_DELETEMAIL) { nResult = 0; }

        /// <summary>
        /// The body is a single result byte.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nResult = DataIn.GetByte();

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_DeleteMail(); }
    };
    #endregion

    #region 提取附件

    public class GameMsg_C2S_GetMailItem : GameMsgBase
    {
        public long nMailID; // 要提取附件的邮件ID
        public GameMsg_C2S_GetMailItem() : base(GameMsgType.MSG_C2S_GETMAILITEM) { nMailID = 0; }

        /// <summary>
        /// Sends only the Int64 mail ID.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutInt64(nMailID);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_GetMailItem(); }
    };

    public class GameMsg_S2C_GetMailItem : GameMsgBase
    {
        public byte nResult;    // 提取附件操作结果，0－成功，1－失败
        public string strErr;   // 如果失败，错误信息
        public GameMsg_S2C_GetMailItem() : base(GameMsgType.MSG_S2C_GETMAILITEM) { nResult = 0; strErr = string.Empty; }

        /// <summary>
        /// The error string is read after the result byte whatever the result, so the server must
        /// send it on success too.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nResult = DataIn.GetByte();
                strErr = DataIn.GetPerfixString();

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetMailItem(); }
    };


    public class GameMsg_S2C_ReceiveMail : GameMsgBase
    {
        public long nMailID; // 收到的新邮件ID

        public GameMsg_S2C_ReceiveMail() : base(GameMsgType.MSG_S2C_RECEIVEMAIL) {}

        /// <summary>
        /// Reads only the new mail's Int64 ID.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nMailID = DataIn.GetInt64();

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ReceiveMail(); }
    };

    #endregion

    #region 未读邮件

    public class GameMsg_S2C_UnReadMail : GameMsgBase
    {
        public ushort m_nMailCount; // 玩家角色未读邮件数量

        public GameMsg_S2C_UnReadMail() : base(GameMsgType.MSG_S2C_UNREADMAIL) { }

        /// <summary>
        /// Reads only the ushort unread count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nMailCount = DataIn.GetUShort();

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_UnReadMail(); }
    };
    public class GameMsg_C2S_SetStrangerMailFlag: GameMsgBase
    {
        public bool m_IsOpenMailFlag;

        public GameMsg_C2S_SetStrangerMailFlag() : base(GameMsgType.Msg_C2S_SetStrangerMailFlag) { }

        /// <summary>
        /// Encodes the flag with PutBool; the two S2C flag replies below read a single bool back
        /// with GetBool.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutBool(this.m_IsOpenMailFlag);

                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_C2S_SetStrangerMailFlag(); }
    }; 

    /// <summary>
    /// 设置允许接收陌生人邮件是否开启
    /// </summary>
    public class GameMsg_S2C_SetStrangerMailFlag : GameMsgBase
    {
        public bool m_IsOpenMailFlag;
        public GameMsg_S2C_SetStrangerMailFlag() : base(GameMsgType.Msg_S2C_SetStrangerMailFlag) { }

        /// <summary>
        /// The body is one bool, read with GetBool.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                this.m_IsOpenMailFlag = DataIn.GetBool();
                
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SetStrangerMailFlag(); }
    };

    /// <summary>
    /// 接收陌生人邮件标记
    /// </summary>
    public class GameMsg_S2C_ReceiveStrangerMailFlag : GameMsgBase
    {
        public bool m_IsOpenMailFlag;
        public GameMsg_S2C_ReceiveStrangerMailFlag() : base(GameMsgType.Msg_S2C_ReceiveStrangerMailFlag) { }

        /// <summary>
        /// Same single-bool layout as the set-flag reply, under a different message type.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                this.m_IsOpenMailFlag = DataIn.GetBool();
                
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ReceiveStrangerMailFlag(); }
    }; 
    #endregion
}
