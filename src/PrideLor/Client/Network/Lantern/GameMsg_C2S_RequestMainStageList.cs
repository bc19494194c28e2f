/*
 * Requests the main stage list; the message has no body and encoding always returns true.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//Request MainStage List
	public class GameMsg_C2S_RequestMainStageList : GameMsgBase
	{
		public GameMsg_C2S_RequestMainStageList()
			: base(GameMsgType.MSG_C2S_RequestMainStageList)
		{
			
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}

	}
}
