/*
 * Server reply whose whole body is one int, stored in mStorgeCapacity. CreateMsg returns a new,
 * empty instance for doDecode to fill.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_AddStorageSuccess : GameMsgBase
    {
        public int mStorgeCapacity;

        public GameMsg_S2C_AddStorageSuccess():base(GameMsgType.MSG_S2C_AddStorageSuccess)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mStorgeCapacity = DataIn.GetInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddStorageSuccess();
        }
    }
}
