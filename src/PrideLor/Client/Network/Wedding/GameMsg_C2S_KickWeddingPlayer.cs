/*
 * Client-to-server request to kick a wedding room player, whose body is only m_RoleId written as a
 * uint.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_KickWeddingPlayer : GameMsgBase
    {
        public uint m_RoleId = 0;
        public GameMsg_C2S_KickWeddingPlayer() : base(GameMsgType.MSG_C2S_KickWeddingPlayer)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleId);
            return true;
        }
    }
}
