/*
 * Builds the client's activity social-share requests and decodes the server's replies. The caller
 * fills a GameMsg_C2S_ActivitySocialShare with a UI flag and, optionally, a payload subclass
 * chosen for the activity. On encode, the flag is written first and the payload appends its own
 * fields after it. The server messages each read their fields in a fixed order, so that order must
 * match the sender's layout.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Share
{
    // 基本客户端请求活动分享的信息
    public class CActivitySocialShareDataBase
    {
        /// <summary>
        /// The base payload writes nothing, so a plain base instance adds no bytes after the UI
        /// flag.
        /// </summary>
        public virtual void doEncode(NetWriteBuffer DataOut)
        {
        }
    }

    // 时装馆分享
    public class ActivityMallShareData : CActivitySocialShareDataBase
    {
        public List<uint> m_ListFittingCloth = new List<uint>();
        /// <summary>
        /// Writes a ushort count and then each cloth id in list order, so a list of 2 ids goes out
        /// as the count 2 followed by the two uint values.
        /// </summary>
        public override void doEncode(NetWriteBuffer DataOut)
        {
            ushort iCount = (ushort)m_ListFittingCloth.Count;
            DataOut.PutUShort(iCount);
            for (int i = 0; i < m_ListFittingCloth.Count; i++)
                DataOut.PutUInt(m_ListFittingCloth[i]);
        }
    }

    // 演艺馆活动分享
    public class ActivityStudioShareData : CActivitySocialShareDataBase
    {
        public byte m_StudioType;
        public int m_PlayerConut;
        /// <summary>
        /// Writes the studio type byte and then the int player count, in that order.
        /// </summary>
        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StudioType);
            DataOut.PutInt(m_PlayerConut);
        }
    }

    // 客户端请求拉起微信进行活动分享
    public class GameMsg_C2S_SocialShare : GameMsgBase
    {
        public GameMsg_C2S_SocialShare() : base(GameMsgType.MSG_C2S_SocialShare) { }
        /// <summary>
        /// This request has no body; only the message type given to the base constructor identifies
        /// it.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // 客户端请求拉起微信进行活动分享返回
    public class GameMsg_S2C_SocialShare : GameMsgBase
    {
        public string m_strTip = string.Empty;
        public GameMsg_S2C_SocialShare() : base(GameMsgType.MSG_S2C_SocialShare) { }
        /// <summary>
        /// The whole reply body is one prefixed string, read with GetPerfixString.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTip = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
        /// Static factory that returns a new, empty reply instance.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SocialShare();
        }
    }

    public class GameMsg_C2S_ActivitySocialShare : GameMsgBase
    {
        public byte m_nUIFlag;
        public CActivitySocialShareDataBase m_SocialData;
        public GameMsg_C2S_ActivitySocialShare() : base(GameMsgType.MSG_C2S_ActivitySocialShare) { }
        /// <summary>
        /// The UI flag always goes first; when m_SocialData is null, the message is that single
        /// byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUIFlag);
            if (m_SocialData != null)
                 m_SocialData.doEncode(DataOut);

            return true;
        }
    }

    public class GameMsg_S2C_ActivitySocialShare : GameMsgBase
    {
        public byte m_nUIFlag;
        public List<RewardItemAndMoney> m_ListStudioReward = new List<RewardItemAndMoney>();
         
        public GameMsg_S2C_ActivitySocialShare() : base(GameMsgType.MSG_S2C_ActivitySocialShare) { }

        /// <summary>
        /// Reads the UI flag, a ushort count, and then that many rewards. The list is never
        /// cleared, so decoding twice into one instance appends to the earlier rewards.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUIFlag = DataIn.GetByte();
            ushort iCount = DataIn.GetUShort();

            for (int i = 0; i < iCount; i++)
            {
                RewardItemAndMoney item = new RewardItemAndMoney();
                item.doDecode(DataIn);
                m_ListStudioReward.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivitySocialShare();
        }
    }

    public class GameMsg_S2C_CanSocialShareFirst : GameMsgBase
    {
        public byte m_nUIFlag;
        public bool m_bCanDoFirstShare;
        public string m_sActivityName = string.Empty;

        public GameMsg_S2C_CanSocialShareFirst() : base(GameMsgType.MSG_S2C_CanSocialShareFirst) { }

        /// <summary>
        /// Reads the fields in a fixed order: UI flag byte, first-share bool, and then the prefixed
        /// activity name.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUIFlag = DataIn.GetByte();
            m_bCanDoFirstShare = DataIn.GetBool();
            m_sActivityName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CanSocialShareFirst();
        }
    }
}
