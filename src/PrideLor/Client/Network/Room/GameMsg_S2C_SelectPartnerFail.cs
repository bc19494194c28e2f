/*
 * Decode-only message: doDecode reads one string with GetPerfixString into m_strError and always
 * returns true. CreateMsg supplies the empty instance to be filled.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Choosing a partner failed; m_strError is the tip key.
    /// </summary>
    public class GameMsg_S2C_SelectPartnerFail : GameMsgBase
    {
        /// <summary>
        /// Stays an empty string until a decode runs.
        /// </summary>
        public string m_strError = string.Empty;

        public GameMsg_S2C_SelectPartnerFail() : base(GameMsgType.MSG_S2C_SelectPartnerFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectPartnerFail();
        }
    }
}
