/// <summary>
/// GameMsg_C2S_GetPetLibraryTypeList
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_GetPetLibraryTypeList : GameMsgBase
    {
		public GameMsg_C2S_GetPetLibraryTypeList() :
			base(GameMsgType.MSG_C2S_Pet_GetPetLibraryTypeList)
        {
		}
		public uint m_nRoleID;
		
		/// <summary>
		/// The body is just the role ID as one uint; unlike the pet library list request, no type
		/// list follows it.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}
