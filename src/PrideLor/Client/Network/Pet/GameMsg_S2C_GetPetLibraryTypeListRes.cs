/// <summary>
/// GameMsg_S2C_GetPetLibraryTypeListRes
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    using System.Collections.Generic;
    /// <summary>
    /// One entry of the pet library type list: a type ID plus attribute and quality bytes, filled
    /// in by GameMsg_S2C_GetPetLibraryTypeListRes.doDecode.
    /// </summary>
    public class PetLibraryKey
    {
        public ushort typeID;
        public byte m_nAtt;//属性
        public byte m_nQulity;//品质
    }
    
    public class GameMsg_S2C_GetPetLibraryTypeListRes : GameMsgBase
    {
        public GameMsg_S2C_GetPetLibraryTypeListRes() :
			base(GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes)
        {
		}
		public uint m_nRoleID;
		public List<PetLibraryKey> m_listPetType = new List<PetLibraryKey>(); 

		/// <summary>
		/// Reads the role ID, then a ushort count, then for each entry a ushort type ID, an
		/// attribute byte and a quality byte. Entries are fixed-size and read strictly in that
		/// field order; a count of 0 leaves the list empty.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            ushort listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; ++i)
            {
                PetLibraryKey petKey = new PetLibraryKey();
                petKey.typeID = DataIn.GetUShort();
                petKey.m_nAtt = DataIn.GetByte();
                petKey.m_nQulity = DataIn.GetByte();
                m_listPetType.Add(petKey);
            }
          
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPetLibraryTypeListRes();
        }

    }
}
