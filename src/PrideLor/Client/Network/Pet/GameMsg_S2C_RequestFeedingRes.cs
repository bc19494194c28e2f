/*
 * Decodes the feeding result. The error byte and the fed pet's ID are always read, and the updated
 * PetBaseInfo is read only when the error byte is 0.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestFeedingRes:GameMsgBase
    {
		public GameMsg_S2C_RequestFeedingRes() :
            base(GameMsgType.MSG_S2C_RequestFeedingRes)
        {
		}

        public byte m_nErrorType;
		public uint    m_nFeedPetID;
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();

        public override bool doDecode(NetReadBuffer DataIn)
        {

            m_nErrorType =DataIn.GetByte();
            m_nFeedPetID =DataIn.GetUInt();
            // On any nonzero error the body ends after the pet ID, and m_NewPetInfo keeps its
            // default-constructed state.
            if (m_nErrorType== 0)
            {
                m_NewPetInfo.DoDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestFeedingRes();
        }
    }
}
