/*
 * Defines a client-to-server message tagged MSG_C2S_StarShow_GetSignUpInfo with no body: doEncode
 * writes nothing and returns true.
 */
namespace PrideLor.Client.Network.StarShow
{

    public class GameMsg_C2S_StarShow_GetSignUpInfo : GameMsgBase
    {
        public GameMsg_C2S_StarShow_GetSignUpInfo() : base(GameMsgType.MSG_C2S_StarShow_GetSignUpInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
