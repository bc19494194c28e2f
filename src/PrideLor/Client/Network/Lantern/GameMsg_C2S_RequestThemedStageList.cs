/*
 * Requests the themed stage list; no fields are sent and encoding always returns true.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//Request ThemedStage List
	public class GameMsg_C2S_RequestThemedStageList : GameMsgBase
	{
		public GameMsg_C2S_RequestThemedStageList()
			: base(GameMsgType.MSG_C2S_RequestThemedStageList)
		{
			
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}

	}
}
