/*
 * Client request to praise a rookie. It encodes rookie index (int), role id (uint) and count (int)
 * in that order, which matches the field order.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_RequestPraiseRookie : GameMsgBase
	{
		public GameMsg_C2S_RequestPraiseRookie() : base(GameMsgType.MSG_C2S_RequestPraiseRookie) { }

		public int m_nRookieIndex;
		public uint m_nRoleID;
		public int m_nCount;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutInt(m_nRookieIndex);
			DataOut.PutUInt(m_nRoleID);
			DataOut.PutInt(m_nCount);

			return true;
		}
	}
}
