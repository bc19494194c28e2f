/*
 * Server reply to setting a ceremony rookie. doDecode reads a single error-type byte.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_SetCeremonyRookieRes : GameMsgBase
	{
		public GameMsg_S2C_SetCeremonyRookieRes() : base(GameMsgType.MSG_S2C_SetCeremonyRookieRes) { }

		public byte m_nErrorType;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nErrorType = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SetCeremonyRookieRes();
		}
	}
}
