/*
 * Client request that invites a player into the dance group. The encoded body is just the
 * invitee's role id as a uint.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//战队发送邀请
	public class GameMsg_C2S_InviteDanceGroupMember : GameMsgBase
	{
		public GameMsg_C2S_InviteDanceGroupMember() : base(GameMsgType.MSG_C2S_InviteDanceGroupMember) { }

		public uint							m_nInviteeRoleID;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nInviteeRoleID);
			return true;
		}
	}
}
