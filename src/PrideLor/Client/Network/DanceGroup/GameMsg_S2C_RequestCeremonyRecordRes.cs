/*
 * Server reply holding one ceremony record. It reads the current index and the total count as
 * ints, then an optional CeremonyRecordInfo.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_RequestCeremonyRecordRes : GameMsgBase
	{
		public GameMsg_S2C_RequestCeremonyRecordRes() : base(GameMsgType.MSG_S2C_RequestCeremonyRecordRes) { }

		public int m_nCurIndex;
		public int m_nTotleCount;

		public CeremonyRecordInfo m_recordInfo;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCurIndex = DataIn.GetInt();
			m_nTotleCount = DataIn.GetInt();
			// The record block is read only when the total is positive. With a total of 0,
			// m_recordInfo stays null, and callers must check it before use.
			if(m_nTotleCount > 0)
            {
				m_recordInfo = new CeremonyRecordInfo();
				m_recordInfo.DoDecode(DataIn);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestCeremonyRecordRes();
		}
	}
}
