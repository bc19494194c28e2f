/*
 * Server message that refreshes one uint, m_CollectCount. It stays 0 until doDecode reads the
 * value.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_RefreshCollectCount : GameMsgBase
    {
        public uint m_CollectCount = 0;

        public GameMsg_S2C_RefreshCollectCount():base(GameMsgType.MSG_S2C_RefreshCollectCount)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CollectCount = DataIn.GetUInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshCollectCount();
        }
    }
}
