/*
 * Decodes a server broadcast naming an FSM by integer id and an event name, followed by string
 * key/value parameters that fill m_FSM_ParamDataDic; CreateMsg supplies the empty instance that
 * doDecode populates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.PlayMakerExtend
{
	public class GameMsg_S2C_PlayMakerBroadcast : GameMsgBase
	{
		public int m_FSM_ID;
		public string m_FSM_EventName = string.Empty;
		public Dictionary<string, object> m_FSM_ParamDataDic = new Dictionary<string, object>();
		
		public GameMsg_S2C_PlayMakerBroadcast()
			: base(GameMsgType.MSG_S2C_PlayMakerBroadcast)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_FSM_ID = DataIn.GetInt();
			m_FSM_EventName = DataIn.GetPerfixString();
			
			// The pair count is an unsigned 16-bit value, so at most 65535 pairs follow; zero
			// leaves the dictionary empty.
			ushort nLength = DataIn.GetUShort();
			for(int i = 0; i < nLength; i++)
			{
				string strKey = DataIn.GetPerfixString();
				string strValue = DataIn.GetPerfixString();
				// Dictionary.Add throws if the same key arrives twice, and values are stored as
				// strings even though the dictionary holds objects.
				m_FSM_ParamDataDic.Add(strKey, strValue);
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_PlayMakerBroadcast();
		}
	}
}
