/*
 * Decodes the server's refusal of our quit from an amusement room as a single string. CreateMsg
 * builds a new, empty instance each call.
 */
namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_S2C_QuitAmusementRoomFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_QuitAmusementRoomFail()
            : base(GameMsgType.MSG_S2C_QuitAmuseRoomFail)
        {
        }

        /// <summary>
        /// Only the tip key of the error.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Because doDecode always returns true, a truncated body fails only through Decode's
            // read-error check.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementRoomFail();
        }
    }
}
