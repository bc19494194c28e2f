/*
 * Decodes the QuickFinish reply as a one-byte result code followed by a string read with
 * GetPerfixString. ToString joins both into one line.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_QuickFinishRes : GameMsgBase
	{
		public StarShowQuickFinishRes m_QuickFinishRes;
		public string m_StrId;
		public GameMsg_S2C_StarShow_QuickFinishRes()
			: base(GameMsgType.MSG_S2C_StarShow_QuickFinishRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_QuickFinishRes = (StarShowQuickFinishRes)DataIn.GetByte();
			this.m_StrId = DataIn.GetPerfixString();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_QuickFinishRes();
		}
		/// <summary>
		/// If m_StrId is still null before decoding, it prints as empty text because string.Concat
		/// treats null as empty.
		/// </summary>
		public override string ToString()
		{
			return string.Concat(new object[]
			{
				"m_QuickFinishRes:",
				this.m_QuickFinishRes,
				",m_StrId:",
				this.m_StrId
			});
		}
	}
}
