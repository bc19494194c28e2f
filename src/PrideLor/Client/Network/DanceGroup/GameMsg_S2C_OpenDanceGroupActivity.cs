/*
 * Server message listing open dance group activities. The body is a ushort count, then for each
 * entry a type byte, a time string and an info string, assembled into DanceGroupActivityItemInfo
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_OpenDanceGroupActivity : GameMsgBase
	{
		public GameMsg_S2C_OpenDanceGroupActivity() : base(GameMsgType.MSG_S2C_OpenDanceGroupActivity) { }
		public List<PrideLor.Client.Common.DanceGroupActivityItemInfo>		m_ActivityInfoList;
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			byte Atype = 0;
			PrideLor.Client.Common.DanceGroupActivityItemInfo info;

			// A new list is created on every decode, so a count of 0 yields an empty list rather
			// than null, and decoding again replaces the earlier list.
			m_ActivityInfoList = new List<PrideLor.Client.Common.DanceGroupActivityItemInfo>();
			ushort len = DataIn.GetUShort();
			for(int i = 0; i < len; i++)
			{
				info = new PrideLor.Client.Common.DanceGroupActivityItemInfo();
				Atype = DataIn.GetByte();
				// The byte is cast straight to the enum. C# performs no range check here, so a
				// value with no named member still becomes an enum value.
				info.m_nType = (PrideLor.Client.Common.DanceGroupActivityType)Atype;
				info.m_StrTime = DataIn.GetPerfixString();
				info.m_StrInfo = DataIn.GetPerfixString();
				m_ActivityInfoList.Add(info);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_OpenDanceGroupActivity();
		}
	}
}
