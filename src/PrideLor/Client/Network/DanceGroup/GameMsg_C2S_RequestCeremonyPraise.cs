/*
 * Client request for a page of ceremony praise entries. doEncode writes log id, role id, page and
 * count in that order, and that order is the wire layout.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_RequestCeremonyPraise : GameMsgBase
	{
		public GameMsg_C2S_RequestCeremonyPraise() : base(GameMsgType.MSG_C2S_RequestCeremonyPraise) { }

		public uint m_nLogID;
		public uint m_nRoleID;
		public int m_nPage;
		public int m_nCount;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nLogID);
			DataOut.PutUInt(m_nRoleID);
			DataOut.PutInt(m_nPage);
			DataOut.PutInt(m_nCount);
			return true;
		}
	}
}
