/*
 * Asks for a pet's skills to be reset, keeping the skill IDs in m_ListLockSkillID. doEncode writes
 * the pet ID, a ushort count, then each skill ID as a ushort.
 */
using System.Collections.Generic;

/// <summary>
/// GameMsg_C2S_RequestResetSkills
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestResetSkills : GameMsgBase
    {
		public GameMsg_C2S_RequestResetSkills() :
			base(GameMsgType.MSG_C2S_RequestResetSkills)
        {
		}

		public uint    m_nResetSkillPetID; 
		public List<ushort>  m_ListLockSkillID = new List<ushort>(); 

		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResetSkillPetID);
            // An empty list still writes a zero count. More than 65535 IDs would not fit the
            // ushort prefix.
            DataOut.PutUShort((ushort)m_ListLockSkillID.Count);
            for(int i=0;i<m_ListLockSkillID.Count;++i)
            {
                DataOut.PutUShort(m_ListLockSkillID[i]);
            }

            return true;
        }
    }
}
