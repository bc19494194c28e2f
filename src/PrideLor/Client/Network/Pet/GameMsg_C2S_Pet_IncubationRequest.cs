/*
 * Request message that overrides doDecode rather than doEncode; the decode reads no fields and
 * returns false only when the buffer is null.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_Pet_IncubationRequest : GameMsgBase
    {
        //InComing

        //OutGoing
        public GameMsg_C2S_Pet_IncubationRequest()
            : base(GameMsgType.MSG_C2S_Pet_IncubationRequest)
        {
           
        }

        public override bool doDecode(NetReadBuffer DataOut)
        {
            if(DataOut == null)
            {
                return false;
            }

            return true;
        }
    }
}
