/*
 * Server sync of the ceremony state. It reads a state byte, a line id as an int and a line name
 * string, in that order. The name stays empty until decoded.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_SyncCeremonyState : GameMsgBase
	{
		public GameMsg_S2C_SyncCeremonyState() : base(GameMsgType.MSG_S2C_SyncCeremonyState) { }

		public byte			m_nCeremonyState;
		public int			m_nLineID;
		public string		m_strLineName		= string.Empty;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCeremonyState = DataIn.GetByte();
			m_nLineID		= DataIn.GetInt();
			m_strLineName	= DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncCeremonyState();
		}
	}
}
