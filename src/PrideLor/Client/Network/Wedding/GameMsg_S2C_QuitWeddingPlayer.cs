/*
 * Server-to-client notice that a player left the wedding room, carrying only that player's id as a
 * uint in m_QuitPlayerId.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_QuitWeddingPlayer : GameMsgBase
    {
        public uint m_QuitPlayerId = 0;
        public GameMsg_S2C_QuitWeddingPlayer() : base(GameMsgType.MSG_S2C_QuitWeddingPlayer)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuitPlayerId = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingPlayer();
        }
    }
}
