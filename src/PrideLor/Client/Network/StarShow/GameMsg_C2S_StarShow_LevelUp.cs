/*
 * Defines a client-to-server message tagged MSG_C2S_StarShow_ModelUpgrade with no body: doEncode
 * writes nothing and returns true.
 */
namespace PrideLor.Client.Network.StarShow
{

    public class GameMsg_C2S_StarShow_LevelUp : GameMsgBase
    {
        public GameMsg_C2S_StarShow_LevelUp() : base(GameMsgType.MSG_C2S_StarShow_ModelUpgrade)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
