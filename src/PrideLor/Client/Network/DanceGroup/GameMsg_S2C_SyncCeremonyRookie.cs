/*
 * Server message that reports whether a role is a ceremony rookie. It reads the role id, the
 * rookie flag, then optional show info.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//广播新秀
	public class GameMsg_S2C_SyncCeremonyRookie : GameMsgBase
	{
		public GameMsg_S2C_SyncCeremonyRookie() : base(GameMsgType.MSG_S2C_SyncCeremonyRookie) { }

		public uint		m_nRoleId;
		public bool		m_bIsRookie;

		public CeremonyPlayerShowInfo	m_PlayerInfo;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleId = DataIn.GetUInt();
			m_bIsRookie = DataIn.GetBool();
			// Show info is present only when the flag is true. Otherwise m_PlayerInfo stays null,
			// so callers must check it before use.
			if (m_bIsRookie)
			{
				m_PlayerInfo = new CeremonyPlayerShowInfo();
				m_PlayerInfo.DoDecode(DataIn);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncCeremonyRookie();
		}
	}
}
