/*
 * Decodes the server's medal score as a single little-endian int.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medal score.
    /// </summary>
    public class GameMsg_S2C_GetMedalScore : GameMsgBase
    {
        public int m_nScore;

        public GameMsg_S2C_GetMedalScore()
            : base(GameMsgType.MSG_S2C_GetMedalScore)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // If the body is shorter than four bytes, this stays 0 and the buffer's ReadError is
            // set, but doDecode still returns true.
            m_nScore = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMedalScore();
        }
    }
}
