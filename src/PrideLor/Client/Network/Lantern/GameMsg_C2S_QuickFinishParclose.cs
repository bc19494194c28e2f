/*
 * Requests a quick finish of a stage, writing the mainline flag, zone index and stage index in
 * that order; a null buffer returns false without writing.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_C2S_QuickFinishParclose : GameMsgBase
	{
		public GameMsg_C2S_QuickFinishParclose()
			:base(GameMsgType.MSG_C2S_QuickFinishParclose)
		{
			
		}
		
		public bool  m_bIsMainline;
		public UInt32 m_ZoneIndex;
		public UInt32 m_StageIndex;

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if (DataOut != null)
			{
				DataOut.PutBool(m_bIsMainline);
				DataOut.PutUInt(m_ZoneIndex);
				DataOut.PutUInt(m_StageIndex);
				return true;
			}
			
			return false;
		}

	}
}
