/*
 * Server notice that adds one dance group record. doDecode allocates a new DanceGroupRecordInfo
 * and lets it read itself from the buffer, so each decode produces a fresh record object.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_DanceGroupAddRecrodsNotify : GameMsgBase
	{
		public GameMsg_S2C_DanceGroupAddRecrodsNotify() : base(GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify) { }
		public DanceGroupRecordInfo m_recordInfo;
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_recordInfo = new DanceGroupRecordInfo();
			m_recordInfo.doDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DanceGroupAddRecrodsNotify();
		}
	}
}
