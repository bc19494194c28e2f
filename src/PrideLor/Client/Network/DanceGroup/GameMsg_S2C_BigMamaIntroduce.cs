/*
 * Server message carrying BigMama rule text. doDecode reads one string via GetPerfixString into
 * m_strRule, which stays empty until decoded.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_BigMamaIntroduce : GameMsgBase
	{
		public GameMsg_S2C_BigMamaIntroduce() : base(GameMsgType.MSG_S2C_BigMamaIntroduce) { }
		
		public string	m_strRule       = string.Empty;


		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_strRule = DataIn.GetPerfixString();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BigMamaIntroduce();
		}
	}
}
