/*
 * Requests fashion values for several roles, encoding a 16-bit count followed by each role id as
 * an unsigned 32-bit value.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//获取玩家时尚值信息
	public class GameMsg_C2S_RequestPlayerFashion : GameMsgBase
	{
		public GameMsg_C2S_RequestPlayerFashion()
			: base(GameMsgType.MSG_C2S_RequestPlayerFashion)
		{}

		public List<uint> m_ListRoleID = new List<uint>();


		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The prefix is taken from the same list the loop walks, so the count and the ids that
			// follow come from one source.
			DataOut.PutUShort((ushort)(m_ListRoleID.Count));
			for (int i = 0; i < m_ListRoleID.Count; i ++)
			{
				DataOut.PutUInt(m_ListRoleID[i]);
			}
			return true;
		}

	}
}
