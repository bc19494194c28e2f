/*
 * Server reply carrying two ints, the error code and then the left capacity, read by doDecode in
 * that order.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_MoveItemFail : GameMsgBase
    {
        public int m_ErrorCode;
        public int m_LeftCapacity;

        public GameMsg_S2C_MoveItemFail():base(GameMsgType.MSG_S2C_MoveItemFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetInt();
            m_LeftCapacity = DataIn.GetInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemFail();
        }
    }
}
