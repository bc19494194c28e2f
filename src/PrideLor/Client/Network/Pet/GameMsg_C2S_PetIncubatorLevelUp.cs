/*
 * Outgoing level-up request with no payload: doEncode writes nothing and returns true in every
 * case, including a null buffer.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetIncubatorLevelUp : GameMsgBase
    {
        //InComing

        //OutGoing
        public GameMsg_C2S_PetIncubatorLevelUp()
            : base(GameMsgType.MSG_C2S_Pet_IncubatorLevelUp)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
