/*
 * Server reply that refreshes group data after a join request is refused. The body is one
 * DanceGroupInfo, decoded into the instance created with the message, so the field is never null.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
	//返回拒绝战队的入队申请
	public class GameMsg_S2C_DanceGroupBeRefuseRefresh : GameMsgBase
	{
		public GameMsg_S2C_DanceGroupBeRefuseRefresh() : base(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh) { }

		public DanceGroupInfo m_GroupInfo = new DanceGroupInfo();

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_GroupInfo.doDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DanceGroupBeRefuseRefresh();
		}
	}
}
