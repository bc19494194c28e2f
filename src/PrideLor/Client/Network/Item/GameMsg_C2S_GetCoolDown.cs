/*
 * Requests cooldown data with an empty body: doEncode writes nothing and returns true.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_C2S_GetCoolDown : GameMsgBase
    {
        public GameMsg_C2S_GetCoolDown() : base(GameMsgType.MSG_C2S_GetCoolDown)
        {

        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {          
            return true; 
        }
    }
};
