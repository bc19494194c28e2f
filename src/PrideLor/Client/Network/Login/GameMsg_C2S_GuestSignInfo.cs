/*
 * Sends a guest sign-info request whose only payload is the one-byte m_UserType written in
 * doEncode.
 */
namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// GameClient -> GameGS 请求游客帐号信息
    /// </summary>
    public class GameMsg_C2S_GuestSignInfo : GameMsgBase
    {
        public byte m_UserType;
        public GameMsg_C2S_GuestSignInfo()
            : base(GameMsgType.MSG_C2S_TouristSignInfo)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_UserType);
            return true;
        }
    }
}
