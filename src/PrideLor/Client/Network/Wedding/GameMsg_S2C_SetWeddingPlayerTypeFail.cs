/*
 * Server-to-client reply that setting a wedding player type failed; its only field, m_Error, is
 * read with GetPerfixString, and CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_SetWeddingPlayerTypeFail : GameMsgBase
    {
        public string m_Error = string.Empty;
        public GameMsg_S2C_SetWeddingPlayerTypeFail() : base(GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetWeddingPlayerTypeFail();
        }
    }
}
