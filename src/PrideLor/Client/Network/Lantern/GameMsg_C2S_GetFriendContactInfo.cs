/*
 * Asks the server for friend contact info; the request has no body, so doEncode writes nothing and
 * always returns true.
 */
namespace PrideLor.Client.Network.Lantern
{
    //获取可邀请好友信息
    public class GameMsg_C2S_GetFriendContactInfo : GameMsgBase
    {
        public GameMsg_C2S_GetFriendContactInfo()
            : base(GameMsgType.MSG_C2S_GetFriendContactInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }
}
