/// <summary>
/// GameMsg_C2S_GetPetLibraryList
/// </summary>

namespace PrideLor.Client.Network.Pet
{

    using System.Collections.Generic;
    /// <summary>
    /// Request carrying a role ID and a list of pet type IDs; doEncode writes them in the order the
    /// fields are declared.
    /// </summary>
    public class GameMsg_C2S_GetPetLibraryList : GameMsgBase
    {
		public GameMsg_C2S_GetPetLibraryList() :
			base(GameMsgType.MSG_C2S_Pet_GetPetLibraryList)
        {
		}
		public uint m_nRoleID;
		public List<ushort> m_listPetType = new List<ushort>();

		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            // The count is cast to ushort and written before the entries, so the list must hold at
            // most 65535 type IDs for the prefix to match what follows.
            DataOut.PutUShort((ushort)m_listPetType.Count);
            for (int i = 0; i < m_listPetType.Count;++i )
            {
                DataOut.PutUShort(m_listPetType[i]);
            }
            return true;
        }
    }
}
