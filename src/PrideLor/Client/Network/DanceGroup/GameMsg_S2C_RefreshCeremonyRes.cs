/*
 * Server reply to refreshing the ceremony room. It reads an error byte, then always decodes a full
 * CeremonyRoomInfo into a new instance, whatever the error value.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_RefreshCeremonyRes : GameMsgBase
	{
		public GameMsg_S2C_RefreshCeremonyRes() : base(GameMsgType.MSG_S2C_RefreshCeremonyRes) { }
	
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
			return new GameMsg_S2C_RefreshCeremonyRes();
		}
	}
}
