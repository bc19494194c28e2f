/*
 * Server reply with a page of ceremony praise. Log id, role id, current page and total count are
 * read first, followed by a ushort-counted list of CeremonyPraiseSendInfo entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_RequestCeremonyPraiseRes : GameMsgBase
	{
		public GameMsg_S2C_RequestCeremonyPraiseRes() : base(GameMsgType.MSG_S2C_RequestCeremonyPraiseRes) { }

		public uint m_nLogID;
		public uint m_nRoleID;
		public int m_nCurPage;
		public int m_nTotleCount;
		

		public List<CeremonyPraiseSendInfo>		m_ListPraiseInfo = new List<CeremonyPraiseSendInfo>();

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nLogID = DataIn.GetUInt();
			m_nRoleID = DataIn.GetUInt();
			m_nCurPage = DataIn.GetInt();
			m_nTotleCount = DataIn.GetInt();
			// This count only sizes the list read here. m_nTotleCount does not drive the loop, so
			// a count of 0 leaves m_ListPraiseInfo empty even when the total is positive.
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; ++i)
			{
				CeremonyPraiseSendInfo info = new CeremonyPraiseSendInfo();
				info.DoDecode(DataIn);
				m_ListPraiseInfo.Add(info);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestCeremonyPraiseRes();
		}
	}
}
