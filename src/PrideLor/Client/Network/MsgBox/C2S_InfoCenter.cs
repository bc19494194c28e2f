/*
 * Carries the message box traffic. The client sends lists of message IDs, either to fetch full
 * entries or to mark them read, each written as a ushort count followed by uint IDs. The server
 * replies with an error byte and, unless the ID is reported missing, a counted list of full
 * entries, and separately pushes change notices holding a change kind and a key record whose later
 * fields are skipped for automatic expiry.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.MsgBox
{
    /// <summary>
    /// 消息盒子的 数据 传输 结构
    /// </summary>
    public class MsgKeyInfo
    {
        // 公告的ID
        public uint m_nID;

        // 收消息、或者公告的类别
        public byte m_nType;

        // 信息的大组别
        public byte m_nGroupID;

        // 信息更新到 server 的 时间 - 现在 的 时间差 ( Seconds )
        public uint m_nTimeTicks;

        // 是否已经读取
        public bool m_hasRead;

        public MsgKeyInfo()
        { }

        /// <summary>
        /// Reads ID, time difference, group, type and read flag in that order; the order differs
        /// from the field declarations and must match the sender.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_nTimeTicks = DataIn.GetUInt();
            m_nGroupID = DataIn.GetByte();
            m_nType = DataIn.GetByte();
            m_hasRead = DataIn.GetBool();
            return true;
        }
    }

    public class InfoCenterTranFull
    {
        public uint m_id;
        public uint m_updateTime;
        public byte m_group;
        public byte m_type;
        public string m_icon = string.Empty;

        // 标题
        public string m_strTitle = string.Empty;

        // 具体内容
        public string m_strContext = string.Empty;
        public string m_strHref = string.Empty;

        public InfoCenterTranFull() { }

        /// <summary>
        /// The icon string is read between group and type, so the order here follows the stream
        /// rather than the declarations; reading in declared order would misalign every later
        /// string.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            m_id = DataIn.GetUInt();
            m_updateTime = DataIn.GetUInt();
            m_group = DataIn.GetByte();
            m_icon = DataIn.GetPerfixString();
            m_type = DataIn.GetByte();
            m_strTitle = DataIn.GetPerfixString();
            m_strContext = DataIn.GetPerfixString();
            m_strHref = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// 客户端 得到 server 已经有的 消息 的 ID
    /// </summary>
    public class GameMsg_C2S_InfoCenterGetIDRes : GameMsgBase
    {
        public List<uint> m_listIDs = new List<uint>();

        public GameMsg_C2S_InfoCenterGetIDRes()
            : base(GameMsgType.Msg_C2S_InfoCenterGetIDRes)
        { }

        /// <summary>
        /// Writes the ID count as a ushort, then each ID as a uint in list order; an empty list
        /// sends just the zero count.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int nIdx = 0; nIdx < m_listIDs.Count; ++nIdx)
            {
                DataOut.PutUInt(m_listIDs[nIdx]);
            }

            return true;
        }
    }

    /// <summary>
    /// server 返回 消息的  具体的内容
    /// </summary>
    public class GameMsg_S2C_InfoCenterGetIDRes : GameMsgBase
    {
        public byte m_nError;
        public List<InfoCenterTranFull> m_listInfos = new List<InfoCenterTranFull>();

        public GameMsg_S2C_InfoCenterGetIDRes()
            : base(GameMsgType.Msg_S2C_InfoCenterGetIDRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();

            // 出现错误信息， 得到 一条 信息
            if (m_nError == (byte)EInfoCenterErr.EInfoCenter_MissID)
                return true;

            // Any error value other than EInfoCenter_MissID still carries a count and that many
            // entries.
            ushort nLenth = DataIn.GetUShort();
            for (int nIdx = 0; nIdx < nLenth; ++nIdx)
            {
                InfoCenterTranFull infoFull = new InfoCenterTranFull();
                infoFull.doDecode(DataIn);
                m_listInfos.Add(infoFull);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterGetIDRes();
        }
    }

    /// <summary>
    /// server 通知 消息盒子 更新
    /// </summary>
    public class GameMsg_S2C_InfoCenterChange : GameMsgBase
    {
        public MsgKeyInfo m_keyInfo;

        // 0:添加  1:删除  2:读取  3:时间到期自动删除
        public byte m_nMsgType;

        public GameMsg_S2C_InfoCenterChange()
            : base(GameMsgType.Msg_S2C_InfoCenterNotification)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The change kind comes first and decides how much of the key record follows.
            m_nMsgType = DataIn.GetByte();
            // Fields are read one by one instead of through MsgKeyInfo.doDecode, because here the
            // type byte follows the ID directly and no read flag is read.
            m_keyInfo = new MsgKeyInfo();
            m_keyInfo.m_nID = DataIn.GetUInt();
            m_keyInfo.m_nType = DataIn.GetByte();

            // For kind 3 only the ID and type are read; m_nTimeTicks and m_nGroupID keep their
            // default 0, and m_hasRead stays false in every case.
            if (m_nMsgType != 3)
            {
                m_keyInfo.m_nTimeTicks = DataIn.GetUInt();
                m_keyInfo.m_nGroupID = DataIn.GetByte();
            } 
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterChange();
        }
    }

    /// <summary>
    /// 已经读取消息
    /// </summary>
    public class GameMsg_C2S_InfoCenterMarkReaded : GameMsgBase
    {
        public List<uint> m_listIDs = new List<uint>();

        public GameMsg_C2S_InfoCenterMarkReaded()
            : base(GameMsgType.Msg_C2S_InfoCenterMarkReaded)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Same layout as the ID request above: a ushort count, then every ID as a uint.
            DataOut.PutUShort((ushort)m_listIDs.Count);
            for (int nIdx = 0; nIdx < m_listIDs.Count; ++nIdx)
            {
                DataOut.PutUInt(m_listIDs[nIdx]);
            }
            return true;
        }
    }
}
