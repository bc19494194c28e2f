/*
 * Defines the red envelope messages. C2S requests carry either no body or a single 32-bit envelope
 * id. S2C responses decode flags, counts and strings in a fixed order into public fields, and each
 * response has a static CreateMsg factory. List-bearing responses read a 16-bit count, then decode
 * that many RedEnvelopeInfo or RedEnvelope_PlayerDetailInfo entries by calling their doDecode on
 * the same buffer. Each entry must therefore consume exactly its own bytes before the next entry
 * begins.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.RedEnvelope
{
	public class RedEnvelopeInfo
	{
		public uint m_RedEnvelopeId;

		public string m_strSenderName = string.Empty;


		public bool m_HasFinish;

		public bool m_HasReceived;


		public uint m_ReceivedTime;

		/// <summary>
		/// Reads the id, the sender name, the two flags (finished before received) and then the
		/// received time.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_RedEnvelopeId = DataIn.GetUInt();
			m_strSenderName = DataIn.GetPerfixString();
			m_HasFinish = DataIn.GetBool();
			m_HasReceived = DataIn.GetBool();
			m_ReceivedTime = DataIn.GetUInt();
		}
	}

	public class RedEnvelope_PlayerDetailInfo
	{

		public uint m_MoneyAmount;

		public string m_strRoleName = string.Empty;

		/// <summary>
		/// The name is read before the amount, the reverse of the field declarations; the wire
		/// order is what counts.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_strRoleName = DataIn.GetPerfixString();
			m_MoneyAmount = DataIn.GetUInt();
		}
	}

	public class GameMsg_C2S_GetRedEnvelopeList : GameMsgBase
	{
		public GameMsg_C2S_GetRedEnvelopeList() : base(GameMsgType.MSG_C2S_GetRedEnvelopeList)
		{
		}

		/// <summary>
		/// Writes nothing; the request is identified only by the message type given to the base
		/// constructor.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetRedEnvelopeListResult : GameMsgBase
	{
		public bool m_IsAnonymity;

		public bool m_IsOpen;

		public List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();

		public GameMsg_S2C_GetRedEnvelopeListResult() : base(GameMsgType.MSG_S2C_GetRedEnvelopeListResult)
		{
		}


		/// <summary>
		/// Two flags come first, then a 16-bit count; each entry is decoded in place and appended
		/// to m_ListRedEnvelopeInfo, so a count of 0 reads only the header.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_IsAnonymity = DataIn.GetBool();
			m_IsOpen = DataIn.GetBool();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RedEnvelopeInfo item = new RedEnvelopeInfo();
				item.doDecode(DataIn);
				m_ListRedEnvelopeInfo.Add(item);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetRedEnvelopeListResult();
		}
	}

	public class GameMsg_C2S_SetAnonymity : GameMsgBase
	{
		public GameMsg_C2S_SetAnonymity() : base(GameMsgType.MSG_C2S_SetAnonymity)
		{
		}

		/// <summary>
		/// Like the list request, this message has an empty body.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_UpdateAnonymity : GameMsgBase
	{
		public bool m_IsAnonymity;

		public GameMsg_S2C_UpdateAnonymity() : base(GameMsgType.MSG_S2C_UpdateAnonymity)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_IsAnonymity = DataIn.GetBool();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UpdateAnonymity();
		}
	}

	public class GameMsg_S2C_NewRedEnvelopeNotice : GameMsgBase
	{
		public string m_strSenderName = string.Empty;

		public GameMsg_S2C_NewRedEnvelopeNotice() : base(GameMsgType.MSG_S2C_NewRedEnvelopeNotice)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The body is just the sender name string.
			m_strSenderName = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NewRedEnvelopeNotice();
		}
	}

	public class GameMsg_C2S_GetRedEnvelopeDetail : GameMsgBase
	{
		public uint m_RedEnvelopeId;

		public GameMsg_C2S_GetRedEnvelopeDetail() : base(GameMsgType.MSG_C2S_GetRedEnvelopeDetail)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The body is the 32-bit envelope id alone.
			DataOut.PutUInt(m_RedEnvelopeId);
			return true;
		}
	}

	public class GameMsg_S2C_GetRedEnvelopeDetailFail : GameMsgBase
	{
		public uint m_ErrorCode;

		public GameMsg_S2C_GetRedEnvelopeDetailFail() : base(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail)
		{
		}

		/// <summary>
		/// The only field is a 32-bit error code.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorCode = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetRedEnvelopeDetailFail();
		}
	}

	public class GameMsg_S2C_GetRedEnvelopeDetailResult : GameMsgBase
	{
		public uint m_MoneyType;

		public uint m_MontyAmount;

		public string m_strSenderName = string.Empty;

		public List<RedEnvelope_PlayerDetailInfo> m_ListPlayerDetailInfo = new List<RedEnvelope_PlayerDetailInfo>();

		public int m_Total;

		public GameMsg_S2C_GetRedEnvelopeDetailResult() : base(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The sender name comes first here, then the money type and amount as 32-bit values.
			m_strSenderName = DataIn.GetPerfixString();
			m_MoneyType = DataIn.GetUInt();
			m_MontyAmount = DataIn.GetUInt();
			// m_Total is a signed value read before the count; the loop is driven by the 16-bit
			// count that follows, not by m_Total.
			m_Total = DataIn.GetInt();
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; i++)
			{
				RedEnvelope_PlayerDetailInfo item = new RedEnvelope_PlayerDetailInfo();
				item.doDecode(DataIn);
				m_ListPlayerDetailInfo.Add(item);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetRedEnvelopeDetailResult();
		}
	}

	public class GameMsg_C2S_OpenRedEnvelope : GameMsgBase
	{
		public uint m_RedEnvelopeId;

		public GameMsg_C2S_OpenRedEnvelope() : base(GameMsgType.MSG_C2S_OpenRedEnvelope)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// Uses the same body layout as the detail request: the envelope id only.
			DataOut.PutUInt(m_RedEnvelopeId);
			return true;
		}
	}

	public class GameMsg_S2C_OpenRedEnvelopeResult : GameMsgBase
	{
		public uint m_RedEnvelopeId;

		public uint m_ResultType;

		public uint m_MoneyType;

		public uint m_MoneyAmount;

		public uint m_ReceivedTime;

		public GameMsg_S2C_OpenRedEnvelopeResult() : base(GameMsgType.MSG_S2C_OpenRedEnvelopeResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Reads five 32-bit values in this order: envelope id, result type, money type, amount
			// and received time.
			m_RedEnvelopeId = DataIn.GetUInt();
			m_ResultType = DataIn.GetUInt();
			m_MoneyType = DataIn.GetUInt();
			m_MoneyAmount = DataIn.GetUInt();
			m_ReceivedTime = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_OpenRedEnvelopeResult();
		}
	}

	public class GameMsg_C2S_GetCanGetRedEnevlopeNum : GameMsgBase
	{
		public GameMsg_C2S_GetCanGetRedEnevlopeNum() : base(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_UpdateCanGetRedEnevlopeNum : GameMsgBase
	{
		public int m_RedEnvelopeNum;

		public GameMsg_S2C_UpdateCanGetRedEnevlopeNum() : base(GameMsgType.MSG_S2C_UpdateCanGetRedEnevlopeNum)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The count is read as a signed 32-bit value.
			m_RedEnvelopeNum = DataIn.GetInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UpdateCanGetRedEnevlopeNum();
		}
	}
}
