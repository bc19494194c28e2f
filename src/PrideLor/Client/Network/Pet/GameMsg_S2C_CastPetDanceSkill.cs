/*
 * Decodes a server message naming a role, one of its pets and a list of the pet's dance skill IDs.
 * The wire order is role ID, pet ID, a ushort count, then that many ushort skill IDs. CreateMsg
 * supplies an empty instance for doDecode to fill.
 */
using System.Collections.Generic;

/// <summary>
/// GameMsg_S2C_CastPetDanceSkill
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_CastPetDanceSkill : GameMsgBase
    {
		public GameMsg_S2C_CastPetDanceSkill() :
			base(GameMsgType.MSG_S2C_Pet_CastPetDanceSkill)
        {
		}

		public uint m_nRoleID; 
		public uint m_nPetID; 
		public List<ushort> m_ListPetSkillID = new List<ushort>();



        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nPetID = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            for(int i=0;i<count;++i)
            {
                ushort skillID = DataIn.GetUShort();
                // IDs are appended, so the list holds exactly one packet's IDs only while doDecode
                // runs once per instance.
                m_ListPetSkillID.Add(skillID);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CastPetDanceSkill();
        }

    }
}
