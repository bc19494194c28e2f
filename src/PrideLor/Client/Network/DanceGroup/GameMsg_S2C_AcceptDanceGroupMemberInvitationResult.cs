/*
 * Server reply to accepting a dance group invitation. doDecode reads a single ushort error code.
 * CreateMsg hands out a fresh, undecoded instance to decode into.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_AcceptDanceGroupMemberInvitationResult : GameMsgBase
	{
		public GameMsg_S2C_AcceptDanceGroupMemberInvitationResult() : base(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult) { }

		public ushort							m_nError;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nError = DataIn.GetUShort();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AcceptDanceGroupMemberInvitationResult();
		}
	}
}
