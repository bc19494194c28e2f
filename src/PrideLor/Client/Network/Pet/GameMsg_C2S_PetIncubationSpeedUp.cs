/*
 * Outgoing speed-up request that carries only its message type; doEncode writes no fields and
 * returns false only when the buffer is null.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetIncubationSpeedUp : GameMsgBase
    {
        //InComing

        //OutGoing

        public GameMsg_C2S_PetIncubationSpeedUp()
            : base(GameMsgType.MSG_C2S_Pet_SpeedUpIncubation)
        {
            
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if(DataOut == null)
            {
                return false;
            }

            return true;
        }
    }
}
