/*
 * Encodes a client request as an unsigned short index, a signed int rate, then a length-prefixed
 * list of unsigned 32-bit friend IDs.
 */
using System;
using System.Collections.Generic;
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_C2S_StarShow_Execute : GameMsgBase
	{
		public ushort m_nIndex;
		public int m_nRate;
		public List<uint> m_FriendList;
		public GameMsg_C2S_StarShow_Execute()
			: base(GameMsgType.MSG_C2S_StarShow_Execute)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(this.m_nIndex);
			DataOut.PutInt(this.m_nRate);
			// A null list is sent as count 0, and the cast keeps only the low 16 bits, so a list
			// of 70000 entries is sent as count 4464 with only its first 4464 IDs.
			ushort count = (ushort)((this.m_FriendList == null) ? 0 : this.m_FriendList.Count);
			DataOut.PutUShort(count);
			for (ushort i = 0; i < count; i += 1)
			{
				DataOut.PutUInt(this.m_FriendList[i]);
			}
			return true;
		}
	}
}
