/*
 * Sends invites as a ushort count followed by each ID as an unsigned int, so the list must hold at
 * most 65535 IDs.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_InviteAmusementPlayer : GameMsgBase
	{
		public List<uint> mInviteList = new List<uint>();
		
		
		public GameMsg_C2S_InviteAmusementPlayer()
			: base(GameMsgType.MSG_C2S_AmuseInvitePlayer)
		{
		}
		
		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort((ushort)mInviteList.Count);
			for (int i = 0; i < mInviteList.Count; i++)
			{
				DataOut.PutUInt(mInviteList[i]);
			}
			return true;
		}
	}
}
