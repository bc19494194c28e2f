/*
 * Client request to start the ceremony. doEncode writes nothing, and the message type carries the
 * meaning.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//请求开始惊喜时刻
	public class GameMsg_C2S_RequestStartCeremony : GameMsgBase
	{
		public GameMsg_C2S_RequestStartCeremony() : base(GameMsgType.MSG_C2S_RequestStartCeremony) { }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
