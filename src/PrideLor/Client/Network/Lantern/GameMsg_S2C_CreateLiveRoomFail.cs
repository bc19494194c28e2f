/*
 * Decodes a failed room creation notice. Its only payload is an error string read with
 * GetPerfixString, and the field starts empty before decoding.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_CreateLiveRoomFail : GameMsgBase
    {
        public string mErrorString = string.Empty;

        public GameMsg_S2C_CreateLiveRoomFail() : base(GameMsgType.MSG_S2C_CreateLiveRoomFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mErrorString = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLiveRoomFail();
        }
    }
}
