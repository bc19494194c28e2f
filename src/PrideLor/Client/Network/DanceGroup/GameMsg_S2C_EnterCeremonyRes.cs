/*
 * Server reply to entering the ceremony. It reads an error byte, then always decodes a
 * CeremonyRoomInfo, so the room block is read from the wire whatever the error type value is.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_EnterCeremonyRes : GameMsgBase
	{
		public GameMsg_S2C_EnterCeremonyRes() : base(GameMsgType.MSG_S2C_EnterCeremonyRes) { }
	
		public byte				m_nErrorType;
		public CeremonyRoomInfo m_CeremonyRoomInfo;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			m_CeremonyRoomInfo = new CeremonyRoomInfo();
			m_CeremonyRoomInfo.DoDecode(DataIn);
			
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterCeremonyRes();
		}
	}
}
