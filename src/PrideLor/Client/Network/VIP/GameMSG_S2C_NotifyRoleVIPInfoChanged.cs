/*
 * Decodes a notice that one role's VIP state changed: the role id as uint, the VIP flag as bool,
 * then the VIP level as ushort. The constructor binds it to MSG_S2C_NotifyRoleVIPInfoChangedNew,
 * and CreateMsg returns a fresh instance.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// A role in the same room changed its VIP state.
    /// </summary>
    public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;

        public GameMSG_S2C_NotifyRoleVIPInfoChanged() : base(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
        }
    }
}
