/*
 * Server notice that the player was invited into a dance group. doDecode reads the inviter name,
 * the group id, then the group name, an order that differs from the field declarations below.
 * CreateMsg returns the concrete type rather than GameMsgBase.
 */
namespace PrideLor.Client.Network.DanceGroup
{
	public class GameMsg_S2C_BeInvitedAsDanceGroupMember : GameMsgBase
	{
		public GameMsg_S2C_BeInvitedAsDanceGroupMember() : base(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember) { }

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_InviterName = DataIn.GetPerfixString();
			m_DanceGroupId = DataIn.GetUInt();
			m_DanceGroupName = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsg_S2C_BeInvitedAsDanceGroupMember CreateMsg()
		{
			return new GameMsg_S2C_BeInvitedAsDanceGroupMember();
		}

		public uint							m_DanceGroupId;
		public string						m_InviterName = string.Empty;
		public string						m_DanceGroupName = string.Empty;
	}
}
