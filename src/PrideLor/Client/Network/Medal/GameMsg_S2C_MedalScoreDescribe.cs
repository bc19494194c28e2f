/*
 * Decodes the medal score rule text sent by the server into m_strDescribe.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The rule text of the medal score.
    /// </summary>
    public class GameMsg_S2C_MedalScoreDescribe : GameMsgBase
    {
        public string m_strDescribe = string.Empty;

        public GameMsg_S2C_MedalScoreDescribe()
            : base(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Reads a ushort byte count, then that many UTF-8 bytes; a truncated body gives an
            // empty string.
            m_strDescribe = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalScoreDescribe();
        }
    }
}
