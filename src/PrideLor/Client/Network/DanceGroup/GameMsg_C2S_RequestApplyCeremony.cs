/*
 * Client request to apply for the ceremony. It has no body, so only the message type identifies
 * it.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//请求参加惊喜时刻
	public class GameMsg_C2S_RequestApplyCeremony : GameMsgBase
	{
		public GameMsg_C2S_RequestApplyCeremony() : base(GameMsgType.MSG_C2S_RequestApplyCeremony) { }


		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
