/// <summary>
/// GameMsg_C2S_RequestTrainingSkill
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestTrainingSkill : GameMsgBase
    {
		public GameMsg_C2S_RequestTrainingSkill() :
			base(GameMsgType.MSG_C2S_RequestTrainingSkill)
        {
		}

		public uint m_nTrainingPetID;
		public ushort    m_nTrainingSkillID; 

		/// <summary>
		/// Writes the pet ID as uint and the skill ID as ushort, in that order;
		/// GameMsg_S2C_RequestTrainingSkillRes reads the same pair after its error byte.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTrainingPetID);
            DataOut.PutUShort(m_nTrainingSkillID);
          
            return true;
        }
    }
}
