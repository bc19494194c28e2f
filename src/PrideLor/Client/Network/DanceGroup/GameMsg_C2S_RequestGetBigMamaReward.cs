/*
 * Client request to collect the BigMama reward. doEncode writes no body and returns true.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//玩家领取大妈奖励
	public class GameMsg_C2S_RequestGetBigMamaReward : GameMsgBase
	{
		public GameMsg_C2S_RequestGetBigMamaReward() : base(GameMsgType.MSG_C2S_RequestGetBigMamaReward) { }


		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
