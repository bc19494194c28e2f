/*
 * Server reply to a dance group invite request. doDecode reads just one ushort error code into
 * m_nError.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_InviteDanceGroupMemberResult : GameMsgBase
	{
		public GameMsg_S2C_InviteDanceGroupMemberResult() : base(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult) { }

		public ushort							m_nError;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nError = DataIn.GetUShort();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteDanceGroupMemberResult();
		}
	}
}
