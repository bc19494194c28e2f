/*
 * Decodes a failed-refresh reply as a one-byte result code cast to StarShowRefreshFailed, a
 * boolean free flag, then an unsigned short pay count, in that order. CreateMsg returns an empty
 * instance.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_RefreshFailed : GameMsgBase
	{
		public StarShowRefreshFailed m_FailedRes;
		public bool m_HasFree;
		public ushort m_nPayCount;
		public GameMsg_S2C_StarShow_RefreshFailed()
			: base(GameMsgType.MSG_S2C_StarShow_RefreshFailed)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_FailedRes = (StarShowRefreshFailed)DataIn.GetByte();
			this.m_HasFree = DataIn.GetBool();
			this.m_nPayCount = DataIn.GetUShort();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_RefreshFailed();
		}
	}
}
