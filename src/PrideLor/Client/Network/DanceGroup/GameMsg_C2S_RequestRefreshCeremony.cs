/*
 * Client request to refresh the players in the ceremony room. No body is written.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//请求刷新惊喜时刻人员
	public class GameMsg_C2S_RequestRefreshCeremony : GameMsgBase
	{
		public GameMsg_C2S_RequestRefreshCeremony() : base(GameMsgType.MSG_C2S_RequestRefreshCeremony) { }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
