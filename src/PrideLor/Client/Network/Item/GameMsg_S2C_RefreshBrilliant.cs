/*
 * Server message that refreshes one uint, m_BrilliantCount. It stays 0 until doDecode reads the
 * value.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_RefreshBrilliant : GameMsgBase
    {
        public uint m_BrilliantCount = 0;

        public GameMsg_S2C_RefreshBrilliant():base(GameMsgType.MSG_S2C_RefreshBrilliant)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BrilliantCount = DataIn.GetUInt();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshBrilliant();
        }
    }
}
