/*
 * Client request to fight BigMama. Its only payload is m_nPhoneOS, written as one byte.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_C2S_RequestFightBigMama : GameMsgBase
	{
		public GameMsg_C2S_RequestFightBigMama() : base(GameMsgType.MSG_C2S_RequestFightBigMama) { }

        public byte m_nPhoneOS;


		public override bool doEncode(NetWriteBuffer DataOut)
		{
            DataOut.PutByte(m_nPhoneOS);
			return true;
		}
	}
}
