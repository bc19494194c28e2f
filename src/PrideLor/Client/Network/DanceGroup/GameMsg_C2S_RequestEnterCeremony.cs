/*
 * Client request to enter the ceremony. The message type alone carries the request, and there is
 * no body.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//请求进入惊喜时刻
	public class GameMsg_C2S_RequestEnterCeremony : GameMsgBase
	{
		public GameMsg_C2S_RequestEnterCeremony() : base(GameMsgType.MSG_C2S_RequestEnterCeremony) { }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
