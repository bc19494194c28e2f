/*
 * Server reply to kicking a ceremony player. It reads an error byte, then the affected role id as
 * a uint, in that order.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_KickCeremonyPlayerRes : GameMsgBase
	{
		public GameMsg_S2C_KickCeremonyPlayerRes() : base(GameMsgType.MSG_S2C_KickCeremonyPlayerRes) { }

		public byte m_nErrorType;
		public uint m_nRoleId;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			m_nRoleId = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_KickCeremonyPlayerRes();
		}
	}
}
