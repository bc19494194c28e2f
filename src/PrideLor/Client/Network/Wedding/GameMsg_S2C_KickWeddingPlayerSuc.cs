/*
 * Server-to-client confirmation of a kick, whose body is only a role id read as a uint into
 * m_RoleId.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_KickWeddingPlayerSuc : GameMsgBase
    {
        public uint m_RoleId = 0;
        public GameMsg_S2C_KickWeddingPlayerSuc() : base(GameMsgType.MSG_S2C_KickWeddingPlayerSuc)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickWeddingPlayerSuc();
        }
    }
}
