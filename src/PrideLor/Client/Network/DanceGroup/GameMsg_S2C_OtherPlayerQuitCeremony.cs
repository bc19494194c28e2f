/*
 * Server notice that another player left the ceremony room. The body is that player's id as a
 * single uint.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//其他玩家离开房间
	public class GameMsg_S2C_OtherPlayerQuitCeremony : GameMsgBase
	{
		public GameMsg_S2C_OtherPlayerQuitCeremony() : base(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony) { }

		public uint m_nPlayerID;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nPlayerID = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_OtherPlayerQuitCeremony();
		}
	}
}
