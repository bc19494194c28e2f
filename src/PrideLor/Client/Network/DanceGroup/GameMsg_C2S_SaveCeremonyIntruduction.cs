/*
 * Client request that saves the ceremony introduction text. doEncode writes the string, which
 * defaults to empty rather than null.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_SaveCeremonyIntruduction : GameMsgBase
	{
		public GameMsg_C2S_SaveCeremonyIntruduction() : base(GameMsgType.MSG_C2S_SaveCeremonyIntruduction) { }

		public string m_strIntruduction = string.Empty;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strIntruduction);
			
			return true;
		}
	}
}
