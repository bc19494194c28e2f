/*
 * Defines the dance-group shop messages: an empty request for the shop list and its reply, and an
 * exchange request that carries an entry index, with its reply. Both replies start with an error
 * byte. The list reply follows it with a 16-bit count and that many DanceGroupShopExchangeInfo
 * entries, each decoded from the same buffer.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_DanceGroupShopGetInfo : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupShopGetInfo() : 
base(GameMsgType.MSG_C2S_DanceGroupShopGetInfo) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The info request has no body; only its message type is sent.
            return true;
        }
    }

    public class GameMsg_S2C_DanceGroupShopGetInfoResult : GameMsgBase
    {
        public byte m_nErrorType;
        /// <summary>
        /// The list is created with the message, so a decoded reply always has a non-null list,
        /// empty when the count is 0.
        /// </summary>
        public List<DanceGroupShopExchangeInfo> m_ListShopInfo = new List<DanceGroupShopExchangeInfo>();
        public GameMsg_S2C_DanceGroupShopGetInfoResult() : 
base(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                DanceGroupShopExchangeInfo Info = new DanceGroupShopExchangeInfo();
                Info.DoDecode(DataIn);
                m_ListShopInfo.Add(Info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopGetInfoResult();
        }
    }

    public class GameMsg_C2S_DanceGroupShopExchange : GameMsgBase
    {
        public uint m_nIndex;
        public GameMsg_C2S_DanceGroupShopExchange() : 
base(GameMsgType.MSG_C2S_DanceGroupShopExchange) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndex);
            return true;
        }
    }

    public class GameMsg_S2C_DanceGroupShopExchangeResult : GameMsgBase
    {
        public byte m_nErrorType;
        public UInt32 m_nIndex;
        public GameMsg_S2C_DanceGroupShopExchangeResult() : 
base(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            // The index follows the error byte as four bytes, the same width that
            // GameMsg_C2S_DanceGroupShopExchange writes.
            m_nIndex = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopExchangeResult();
        }
    }
}
