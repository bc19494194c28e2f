/*
 * Server sync of BigMama config. It carries the current state, the beater type, a role name and
 * the reward state.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_SyncBigMamaConfig : GameMsgBase
	{
		public GameMsg_S2C_SyncBigMamaConfig() : base(GameMsgType.MSG_S2C_SyncBigMamaConfig) { }

		public byte	m_nCurState;
		public byte m_nBeaterType;
		public byte m_nRewardState;
		public string m_strRoleName = string.Empty;

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCurState = DataIn.GetByte();
			m_nBeaterType = DataIn.GetByte();
			// On the wire the role name sits between beater type and reward state, unlike the
			// field declarations. Reordering these reads would misread the reward byte.
			m_strRoleName = DataIn.GetPerfixString();
			m_nRewardState = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncBigMamaConfig();
		}
	}
}
