/*
 * Server reply to starting the ceremony. It reads an error byte followed by a ushort-counted list
 * of CeremonyRookieInfo entries, each decoding itself in turn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_StartCeremonyRes : GameMsgBase
	{
		public GameMsg_S2C_StartCeremonyRes() : base(GameMsgType.MSG_S2C_StartCeremonyRes) { }
	
		public byte								m_nErrorType;
		public List<CeremonyRookieInfo> 		m_ListRookieInfos = new List<CeremonyRookieInfo>();
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			// The list is read whatever the error value is. A count of 0 leaves m_ListRookieInfos
			// empty, and entries are appended to the list created with the instance.
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; ++i)
			{
				CeremonyRookieInfo info = new CeremonyRookieInfo();
				info.DoDecode(DataIn);
				m_ListRookieInfos.Add(info);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StartCeremonyRes();
		}
	}
}
