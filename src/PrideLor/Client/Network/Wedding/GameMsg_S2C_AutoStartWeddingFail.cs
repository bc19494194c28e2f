/*
 * Server-to-client failure notice for an automatic wedding start; doDecode reads an error-type
 * byte, then m_Error via GetPerfixString, and the static CreateMsg returns a new empty instance to
 * decode into.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_AutoStartWeddingFail : GameMsgBase
    {
        public byte m_ErrorType = 0;
        public string m_Error = string.Empty;
        public GameMsg_S2C_AutoStartWeddingFail() : base(GameMsgType.MSG_S2C_AutoStartWeddingFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoStartWeddingFail();
        }
    }
}
