/*
 * Encodes a pet guide request whose whole body is the single byte m_nGuideStep.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetGuideRequest : GameMsgBase
    {
		public GameMsg_C2S_PetGuideRequest():
        base(GameMsgType.MSG_C2S_PetGuideRequest)
        {
		}

        public byte m_nGuideStep;

		public override bool doEncode(NetWriteBuffer DataOut)
        {
			DataOut.PutByte(m_nGuideStep);
            return true;
        }
    }
}
