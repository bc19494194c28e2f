/*
 * Encodes a single boolean flag taken from m_IsFree for the Refresh message type, and nothing
 * else.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_Refresh : GameMsgBase
	{
		public bool m_IsFree;
		public GameMsg_C2S_StarShow_Refresh()
			: base(GameMsgType.MSG_C2S_StarShow_Refresh)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutBool(this.m_IsFree);
			return true;
		}
	}
}
