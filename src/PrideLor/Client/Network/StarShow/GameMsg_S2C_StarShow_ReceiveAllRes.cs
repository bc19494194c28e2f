/*
 * Decodes an unsigned short count, then that many StarShowMomentReceiveInfo records. Each record
 * reads its own fields from the shared buffer in sequence.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_ReceiveAllRes : GameMsgBase
	{
		public StarShowMomentReceiveInfo[] m_InfoArr;
		public GameMsg_S2C_StarShow_ReceiveAllRes()
			: base(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_InfoArr = new StarShowMomentReceiveInfo[(int)DataIn.GetUShort()];
			for (ushort i = 0; i < (ushort)this.m_InfoArr.Length; i += 1)
			{
				// Each element must be created before its doDecode runs, because a new array holds
				// only nulls.
				this.m_InfoArr[i] = new StarShowMomentReceiveInfo();
				this.m_InfoArr[i].doDecode(DataIn);
			}
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_ReceiveAllRes();
		}
	}
}
