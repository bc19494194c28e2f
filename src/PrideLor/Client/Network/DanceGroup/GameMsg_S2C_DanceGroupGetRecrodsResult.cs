/*
 * Server result holding a batch of dance group records. It reads a ushort error code first, then a
 * ushort count that sizes the loop over DanceGroupRecordInfo blocks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_DanceGroupGetRecrodsResult : GameMsgBase
	{
		public GameMsg_S2C_DanceGroupGetRecrodsResult() : base(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult) { }
		public ushort m_nErrorCode;
		public List<DanceGroupRecordInfo> m_recordList =new List<DanceGroupRecordInfo>();
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorCode = DataIn.GetUShort();
			ushort recordCount = DataIn.GetUShort();
			// The records are read whatever the error code says. Each block consumes its own bytes
			// before the next one starts, and with a count of 0 the list created with the instance
			// stays empty.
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
			return new GameMsg_S2C_DanceGroupGetRecrodsResult();
		}
	}
}
