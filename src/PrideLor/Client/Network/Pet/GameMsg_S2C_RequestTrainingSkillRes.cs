/*
 * Decodes the skill training result: error byte, pet ID, skill ID and a PetSkillInfo. Unlike the
 * feeding and upgrade replies, the skill info is decoded whatever the error byte holds, so it must
 * always be present in the body.
 */
namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestTrainingSkillRes:GameMsgBase
    {
		public GameMsg_S2C_RequestTrainingSkillRes() :
            base(GameMsgType.MSG_S2C_RequestTrainingSkillRes)
        {
		}


        public byte m_nErrorType;
        public uint m_nTrainingPetID;
        public ushort m_nTrainingSkillID;
        public PetSkillInfo m_NewSkillInfo = new PetSkillInfo();

        public override bool doDecode(NetReadBuffer DataIn)
        {

            m_nErrorType = DataIn.GetByte();
            m_nTrainingPetID = DataIn.GetUInt();
            m_nTrainingSkillID = DataIn.GetUShort();
            m_NewSkillInfo.DoDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestTrainingSkillRes();
        }

    }
}
