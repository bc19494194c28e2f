/*
 * Builds the client request that accepts a dance group invitation. doEncode writes the group id as
 * a uint and then the inviter name.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_AcceptDanceGroupMemberInvitation : GameMsgBase
	{
		public GameMsg_C2S_AcceptDanceGroupMemberInvitation() : base(GameMsgType.MSG_C2S_AcceptDanceGroupMemberInvitation) { }

		public uint							m_DanceGroupId;
		public string						m_InviterName = string.Empty;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_DanceGroupId);
			DataOut.PutString(m_InviterName);
			return true;
		}
	}
}
