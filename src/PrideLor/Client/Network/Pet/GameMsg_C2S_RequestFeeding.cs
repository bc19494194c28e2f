/// <summary>
/// GameMsg_C2S_RequestFeeding
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestFeeding : GameMsgBase
    {
		public GameMsg_C2S_RequestFeeding() :
			base(GameMsgType.MSG_C2S_RequestFeeding)
        {
		}

		public uint    m_nFeedPetID; 
		public uint    m_nFeedItemID; 
		public int    m_nFeedItemCount; 

		/// <summary>
		/// Writes the pet ID, then the item ID, then the item count. The count is a signed int
		/// while both IDs are uint, so the server must read them in this order and at these widths.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFeedPetID);
            DataOut.PutUInt(m_nFeedItemID);
            DataOut.PutInt(m_nFeedItemCount);
            return true;
        }
    }
}
