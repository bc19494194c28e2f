/*
 * Server reply whose whole body is one int error code. CreateMsg returns a fresh, empty instance
 * for each incoming message to decode into.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_AddStorageFail : GameMsgBase
    {
        public int m_ErrorCode;

        public GameMsg_S2C_AddStorageFail() : base(GameMsgType.MSG_S2C_AddStorageFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddStorageFail();
        }
    }
}
