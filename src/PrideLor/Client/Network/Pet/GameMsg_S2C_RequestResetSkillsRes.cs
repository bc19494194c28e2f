/*
 * Decodes the skill reset result. The header is read whatever the error value: error byte, pet ID,
 * money type, money count and two int skill counts. Then come two lists, dance skills first and
 * fight skills second, each as a ushort prefix and that many PetSkillInfo records. Swapping the
 * two loops would put every skill under the wrong list.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestResetSkillsRes:GameMsgBase
    {
		public GameMsg_S2C_RequestResetSkillsRes() :
            base(GameMsgType.MSG_S2C_RequestResetSkillsRes)
        {
		}

		public byte    m_nErrorType; 
		public uint    m_nResetSkillPetID;
		public byte    m_nResetMoneyType; 
		public uint    m_nResetMoneyCount; 
		public int m_nDanceSkillCount; 
		public int	m_nFightSkillCount; 
		public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>(); 
		public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>(); 

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nResetSkillPetID = DataIn.GetUInt();
            m_nResetMoneyType = DataIn.GetByte();
            m_nResetMoneyCount = DataIn.GetUInt();
            m_nDanceSkillCount = DataIn.GetInt();
            m_nFightSkillCount = DataIn.GetInt();

            // The lists are sized by these ushort prefixes. m_nDanceSkillCount and
            // m_nFightSkillCount are stored as read and do not bound the loops.
            ushort listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; ++i )
            {
                PetSkillInfo skillInfo = new PetSkillInfo();
                skillInfo.DoDecode(DataIn);
                m_listDanceSkill.Add(skillInfo);
            }
            // listCount is reused for the second prefix, which is read only after every dance
            // skill has been consumed.
            listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; ++i)
            {
                PetSkillInfo skillInfo = new PetSkillInfo();
                skillInfo.DoDecode(DataIn);
                m_listFightSkill.Add(skillInfo);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestResetSkillsRes();
        }

    }
}
