/*
 * Server sync of a role's praise total. doDecode reads the role id and then the praise count, both
 * as uint.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_SyncPraiseInfo : GameMsgBase
	{
		public GameMsg_S2C_SyncPraiseInfo() : base(GameMsgType.MSG_S2C_SyncPraiseInfo) { }

		public uint m_nRoleID;
		public uint m_nPraiseCount;


		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_nPraiseCount = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncPraiseInfo();
		}
	}
}
