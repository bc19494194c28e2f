/*
 * Server notice whose whole body is one uint item type, stored in mItemType by doDecode.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_NoticeMergeToStorage : GameMsgBase
    {
        public uint mItemType;

        public GameMsg_S2C_NoticeMergeToStorage():base(GameMsgType.MSG_S2C_NoticeMergeToStorage)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mItemType = DataIn.GetUInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeMergeToStorage();
        }
    }
}
