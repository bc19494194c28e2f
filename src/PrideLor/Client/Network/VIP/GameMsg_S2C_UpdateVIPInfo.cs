/*
 * Decodes an update of the main player's VIP state by passing the whole body to a CVIPInfo, which
 * reads its five fields; this message adds nothing of its own.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The main player's VIP state changed.
    /// </summary>
    public class GameMsg_S2C_UpdateVIPInfo : GameMsgBase
    {
        public CVIPInfo m_vipInfo = new CVIPInfo();

        public GameMsg_S2C_UpdateVIPInfo() : base(GameMsgType.MSG_S2C_UpdateVIPInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_vipInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateVIPInfo();
        }
    }
}
