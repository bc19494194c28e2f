/*
 * Server notice of the BigMama state. doDecode reads a single byte into m_nState.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_NoticeBigMamaState : GameMsgBase
	{
		public GameMsg_S2C_NoticeBigMamaState() : base(GameMsgType.MSG_S2C_NoticeBigMamaState) { }
		
		public byte	m_nState;
		
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nState = DataIn.GetByte();
			
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NoticeBigMamaState();
		}
	}
}
