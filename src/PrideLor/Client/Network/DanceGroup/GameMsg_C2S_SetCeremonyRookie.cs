/*
 * Client request that assigns a player as rookie. It writes the role id as a uint, then the rookie
 * index as an int, in that order.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//设置新秀
	public class GameMsg_C2S_SetCeremonyRookie : GameMsgBase
	{
		public GameMsg_C2S_SetCeremonyRookie() : base(GameMsgType.MSG_C2S_SetCeremonyRookie) { }

		public uint m_nRoleId;
		public int m_nRookieIndex;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nRoleId);
			DataOut.PutInt(m_nRookieIndex);

			return true;
		}
	}
}
