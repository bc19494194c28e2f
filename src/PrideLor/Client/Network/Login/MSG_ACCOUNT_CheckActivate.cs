/*
 * Pairs a request that sends a code string followed by an int with a reply decoded as a single
 * result byte.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Login
{
	public class GameMsg_C2S_CheckActivate : GameMsgBase
	{
		public string strCode = string.Empty;
		public int m_nLine;
		public GameMsg_C2S_CheckActivate()
			: base(GameMsgType.MSG_ACCOUNT_CheckActivate)
		{			
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The order of these writes is the wire layout, so the string has to be read back
			// before the int.
			DataOut.PutString(strCode);
			DataOut.PutInt(m_nLine);
			return true;
		}
	}

	public class GameMsg_S2C_CheckActiveRes : GameMsgBase
	{
		public byte mRes;
		public GameMsg_S2C_CheckActiveRes()
			: base(GameMsgType.MSG_ACCOUNT_CheckActivateResult)
		{
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CheckActiveRes();
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			mRes = DataIn.GetByte();
			return true;
		}
	}


}
