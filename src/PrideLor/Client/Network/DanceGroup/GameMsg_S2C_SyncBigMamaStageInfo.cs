/*
 * Server sync of BigMama stage details. A leading flag decides whether the rest of the body
 * follows; if it does, the all-lose flag, round, mode, target score, beater type and role name are
 * read in that order.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_SyncBigMamaStageInfo : GameMsgBase
	{
		public GameMsg_S2C_SyncBigMamaStageInfo() : base(GameMsgType.MSG_S2C_SyncBigMamaStageInfo) { }

        public bool m_bBigMamaAllLose;   // 大妈是否全部战败
        public ushort m_nCurRound;
        public byte m_nCurMode;
        public uint m_nTargetScore;
        public byte m_nBeaterType;
        public string m_strRoleName = string.Empty;  // 当前大妈角色名

		public override bool doDecode(NetReadBuffer DataIn)
		{
            bool bBigMamaAllLose = DataIn.GetBool();
            // When the leading flag is false, nothing else is read and every field keeps its
            // default, such as 0 for m_nCurRound and an empty m_strRoleName.
            if(bBigMamaAllLose)
            {
                // m_bBigMamaAllLose comes from a second bool read after the leading flag, not from
                // the flag itself.
                m_bBigMamaAllLose = DataIn.GetBool();
                m_nCurRound = DataIn.GetUShort();
                m_nCurMode = DataIn.GetByte();
                m_nTargetScore = DataIn.GetUInt();
                m_nBeaterType = DataIn.GetByte();
                m_strRoleName = DataIn.GetPerfixString();
            }
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncBigMamaStageInfo();
		}
	}
}
