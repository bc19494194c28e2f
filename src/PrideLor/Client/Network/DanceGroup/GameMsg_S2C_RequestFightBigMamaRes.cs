/*
 * Server reply to a BigMama fight request. It reads an error byte, a check key string, the stage
 * bytes and then BigMamaRoomInfo, in that order, regardless of the error value.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_RequestFightBigMamaRes : GameMsgBase
	{
		public GameMsg_S2C_RequestFightBigMamaRes() : base(GameMsgType.MSG_S2C_RequestFightBigMamaRes) { }

        public byte m_nErrorType;
        public byte[] m_szStage;
        public string m_strCheckKey = string.Empty;
        public BigMamaRoomInfo m_RoomInfo = new BigMamaRoomInfo();

		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_nErrorType = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            // The stage data is kept as the raw bytes returned by GetFixLenBytes. m_szStage stays
            // null until doDecode runs.
            m_szStage = DataIn.GetFixLenBytes();
            m_RoomInfo.DoDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestFightBigMamaRes();
		}
	}
}
