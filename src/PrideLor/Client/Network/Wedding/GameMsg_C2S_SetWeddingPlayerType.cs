/*
 * Client-to-server request that sets a player's wedding type; doEncode writes m_RoleId as a uint
 * and then m_PlayerType as a byte, in that order.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_SetWeddingPlayerType : GameMsgBase
    {
        public uint m_RoleId = 0;
        public byte m_PlayerType = 0;
        public GameMsg_C2S_SetWeddingPlayerType() : base(GameMsgType.MSG_C2S_SetWeddingPlayerType)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            DataOut.PutByte(m_PlayerType);
            return true;
        }
    }
}
