/*
 * Server notice that another player entered the ceremony room. The player's show info decodes
 * itself into the instance created with the message, so m_PlayerInfo is never null.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//其他玩家进入房间
	public class GameMsg_S2C_OtherPlayerEnterCeremony : GameMsgBase
	{
		public GameMsg_S2C_OtherPlayerEnterCeremony() : base(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony) { }

		public CeremonyPlayerShowInfo			m_PlayerInfo = new CeremonyPlayerShowInfo();
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PlayerInfo.DoDecode(DataIn);
			
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_OtherPlayerEnterCeremony();
		}
	}
}
