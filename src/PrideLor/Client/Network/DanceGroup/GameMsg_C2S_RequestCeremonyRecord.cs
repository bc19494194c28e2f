/*
 * Client request for one ceremony record, chosen by index. The index is sent as a signed int.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_RequestCeremonyRecord : GameMsgBase
	{
		public GameMsg_C2S_RequestCeremonyRecord() : base(GameMsgType.MSG_C2S_RequestCeremonyRecord) { }

		public int m_nRecordIndex;
		

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutInt(m_nRecordIndex);
			return true;
		}
	}
}
