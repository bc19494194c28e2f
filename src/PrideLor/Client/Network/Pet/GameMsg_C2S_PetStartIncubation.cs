/*
 * Outgoing start-incubation request whose payload is one unsigned index; doEncode checks the
 * buffer for null first and fails without writing anything.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetStartIncubation : GameMsgBase
    {
        //InComing

        //OutGoing
        public uint m_nIndex = 0;

        public GameMsg_C2S_PetStartIncubation()
            : base(GameMsgType.MSG_C2S_Pet_StartIncubation)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if(DataOut == null)
            {
                return false;
            }
            DataOut.PutUInt(m_nIndex);
            return true;
        }
    }
}
