/*
 * Server-to-client notice that a player's wedding type changed, read as m_RoleId (uint) then
 * m_PlayerType (byte), the same layout that GameMsg_C2S_SetWeddingPlayerType writes.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_NotifyChangeWeddingPlayerType : GameMsgBase
    {
        public uint m_RoleId = 0;
        public byte m_PlayerType = 0;
        public GameMsg_S2C_NotifyChangeWeddingPlayerType() : base(GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_PlayerType = DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeWeddingPlayerType();
        }
    }
}
