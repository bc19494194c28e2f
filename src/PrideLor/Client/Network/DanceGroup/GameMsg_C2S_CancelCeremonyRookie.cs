/*
 * Client request that cancels a ceremony rookie. doEncode writes only the role id and always
 * returns true.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_CancelCeremonyRookie : GameMsgBase
	{
		public GameMsg_C2S_CancelCeremonyRookie() : base(GameMsgType.MSG_C2S_CancelCeremonyRookie) { }

		public uint m_nRoleId;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nRoleId);

			return true;
		}
	}
}
