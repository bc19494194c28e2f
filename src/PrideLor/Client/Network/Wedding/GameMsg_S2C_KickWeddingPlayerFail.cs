/*
 * Server-to-client reply that a kick failed, decoded as an m_ErrorType byte followed by m_Error
 * read with GetPerfixString; CreateMsg returns a new empty instance.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_KickWeddingPlayerFail : GameMsgBase
    {
        public byte m_ErrorType = 0;
        public string m_Error = string.Empty;
        public GameMsg_S2C_KickWeddingPlayerFail() : base(GameMsgType.MSG_S2C_KickWeddingPlayerFail)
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
            return new GameMsg_S2C_KickWeddingPlayerFail();
        }
    }
}
