/*
 * Decodes the Receive reply as a one-byte result code, then a StarShowMomentReceiveInfo that reads
 * the rest of the body itself. The result byte must be read first to keep the stream aligned.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_ReceiveRes : GameMsgBase
	{
		public StarShowReceiveRes m_ReceiveRes;
		public StarShowMomentReceiveInfo m_Info;
		public GameMsg_S2C_StarShow_ReceiveRes()
			: base(GameMsgType.MSG_S2C_StarShow_ReceiveRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_ReceiveRes = (StarShowReceiveRes)DataIn.GetByte();
			this.m_Info = new StarShowMomentReceiveInfo();
			this.m_Info.doDecode(DataIn);
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_ReceiveRes();
		}
	}
}
