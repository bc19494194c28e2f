/*
 * Decodes the server reply as a one-byte result, an unsigned short index, then a counted list of
 * friend ID and flag pairs collected into m_FriendsHasCountDic. A repeated ID keeps its first flag
 * and is reported through Unity's Debug.LogError.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_ExecuteRes : GameMsgBase
	{
		public StarShowExecuteRes m_ExecuteRes;
		public ushort m_nIndex;
		public uint[] m_FriendArr;
		public Dictionary<uint, bool> m_FriendsHasCountDic;
		public GameMsg_S2C_StarShow_ExecuteRes()
			: base(GameMsgType.MSG_S2C_StarShow_ExecuteRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_ExecuteRes = (StarShowExecuteRes)DataIn.GetByte();
			this.m_nIndex = DataIn.GetUShort();
			ushort count = DataIn.GetUShort();
			uint friendID = 0u;
			bool hasCount = false;
			// The dictionary is rebuilt on each decode, so a count of 0 leaves it empty but not
			// null.
			this.m_FriendsHasCountDic = new Dictionary<uint, bool>();
			for (ushort i = 0; i < count; i += 1)
			{
				// Both fields are read even for a duplicate so the stream stays aligned. For
				// example, IDs 5, 7, 5 give two entries and one error log.
				friendID = DataIn.GetUInt();
				hasCount = DataIn.GetBool();
				if (!this.m_FriendsHasCountDic.ContainsKey(friendID))
				{
					this.m_FriendsHasCountDic.Add(friendID, hasCount);
				}
				else
				{
					Debug.LogError("GameMsg_S2C_StarShow_ExecuteRes.doDecode m_FriendsHasCountDic contains key:" + friendID);
				}
			}
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_ExecuteRes();
		}
	}
}
