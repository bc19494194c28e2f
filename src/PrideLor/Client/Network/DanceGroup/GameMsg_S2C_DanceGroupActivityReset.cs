/*
 * Server notice that the dance group activity was reset. It has no body, so doDecode reads nothing
 * and returns true.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//重置战队比赛活动
	public class GameMsg_S2C_DanceGroupActivityReset : GameMsgBase
	{
		public GameMsg_S2C_DanceGroupActivityReset() : base(GameMsgType.MSG_S2C_DanceGroupActivityReset) { }
		  
		public override bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DanceGroupActivityReset();
		}
	}
}
