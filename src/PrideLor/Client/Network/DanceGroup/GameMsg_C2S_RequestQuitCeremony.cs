/*
 * Client request to leave the ceremony room, carrying where the player goes afterwards.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
	//请求离开惊喜时刻
	public class GameMsg_C2S_RequestQuitCeremony : GameMsgBase
	{
		public GameMsg_C2S_RequestQuitCeremony() : base(GameMsgType.MSG_C2S_RequestQuitCeremony) { }
		
		public ECeremonyRoomQuitTo			m_QuitTo;
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The enum is narrowed to a single byte on the wire, so only values up to 255 can be
			// sent.
			DataOut.PutByte((byte)m_QuitTo);
			
			return true;
		}
	}
}
