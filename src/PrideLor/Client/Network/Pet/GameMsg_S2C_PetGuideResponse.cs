/*
 * Decodes the pet guide response, whose body is a single uint stored in m_nPetEggType. CreateMsg
 * returns an empty instance for that decode.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetGuideResponse : GameMsgBase
    {
        public GameMsg_S2C_PetGuideResponse() :
            base(GameMsgType.MSG_S2C_PetGuideResponse)
        {
        }
        public uint m_nPetEggType;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPetEggType = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetGuideResponse();
        }
    }
}
