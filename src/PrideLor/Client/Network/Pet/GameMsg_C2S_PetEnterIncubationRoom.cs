/*
 * Outgoing request that carries only its message type: doEncode writes no fields and returns true
 * in every case, even for a null buffer.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetEnterIncubationRoom : GameMsgBase
    {
        //InComing

        //OutGoing
        public GameMsg_C2S_PetEnterIncubationRoom()
            : base(GameMsgType.MSG_C2S_Pet_EnterIncubationRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }
}
