/*
 * Decodes the pet library list for a role: a role ID, a ushort count, then that many PetBaseInfo
 * records, each decoded by PetBaseInfo.DoDecode from the same buffer in sequence.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_GetPetLibraryListRes:GameMsgBase
    {
		public GameMsg_S2C_GetPetLibraryListRes() :
            base(GameMsgType.MSG_S2C_Pet_GetPetLibraryListRes)
        {
		}

        public uint m_nRoleID;
        public List<PetBaseInfo> m_listPet = new List<PetBaseInfo>(); 

        public override bool doDecode(NetReadBuffer DataIn)
        {

            m_nRoleID = DataIn.GetUInt();

            ushort listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; ++i )
            {
                PetBaseInfo petInfo = new PetBaseInfo();
                // Each record must consume exactly its own bytes, because the next record starts
                // where this one stops.
                petInfo.DoDecode(DataIn);
                m_listPet.Add(petInfo);
            }

            return true;
        }



        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPetLibraryListRes();
        }

    }
}
