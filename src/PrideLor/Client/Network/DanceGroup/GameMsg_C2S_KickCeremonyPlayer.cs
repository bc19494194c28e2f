/*
 * Client request that kicks a player from the ceremony room. doEncode writes the target role id
 * and nothing else.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_KickCeremonyPlayer : GameMsgBase
	{
		public GameMsg_C2S_KickCeremonyPlayer() : base(GameMsgType.MSG_C2S_KickCeremonyPlayer) { }

		public uint m_nRoleId;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nRoleId);

			return true;
		}
	}
}
