/*
 * Decodes a single RoleRoomTeamInfo from the buffer; CreateMsg supplies the instance the decoder
 * fills.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One player's team colour changed.
    /// </summary>
    public class GameMsg_S2C_UpdateRoleRoomTeamInfo : GameMsgBase
    {
        public RoleRoomTeamInfo m_RoleTeamInfo = new RoleRoomTeamInfo();

        public GameMsg_S2C_UpdateRoleRoomTeamInfo() : base(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Builds a fresh object on each decode, so no value from an earlier decode of this
            // instance survives, and any reference taken earlier keeps the old data.
            m_RoleTeamInfo = new RoleRoomTeamInfo();
            m_RoleTeamInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRoleRoomTeamInfo();
        }
    }
}
