/*
 * Server reply to leaving the ceremony. It reads an error byte, then a quit type byte, a kicked
 * role id (uint) and a destination byte, all filled into a new RoomQuitInfo.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_QuitCeremonyRes : GameMsgBase
	{
		public GameMsg_S2C_QuitCeremonyRes() : base(GameMsgType.MSG_S2C_QuitCeremonyRes) { }
	
		public byte				m_nErrorType;
		public RoomQuitInfo		m_QuitInfo;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			m_QuitInfo = new RoomQuitInfo();
			// These RoomQuitInfo fields are read directly here rather than through a decode
			// method, so the order must stay: type, kicked id, destination.
			m_QuitInfo.m_nQuitType = DataIn.GetByte();
			m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
			m_QuitInfo.m_nQuitTo = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitCeremonyRes();
		}
	}
}
