/*
 * Server notice on a day change that carries dance group records. The body is a ushort error code,
 * a ushort record count, then that many DanceGroupRecordInfo blocks, each decoding itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_DanceGroupChangeDayNotify : GameMsgBase
	{
		public GameMsg_S2C_DanceGroupChangeDayNotify() : base(GameMsgType.MSG_S2C_DanceGroupChangeDayNotify) { }
		public ushort m_nErrorCode;
		public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorCode = DataIn.GetUShort();
			ushort recordCount = DataIn.GetUShort();
			// A count of 0 leaves m_recordList empty. Otherwise entries are appended to the list
			// created with the instance; for example, a count of 3 adds exactly three records.
			for (ushort i = 0; i < recordCount; i++)
			{
				DanceGroupRecordInfo recordInfo = new DanceGroupRecordInfo();
				recordInfo.doDecode(DataIn);
				m_recordList.Add(recordInfo);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DanceGroupChangeDayNotify();
		}
	}
}
