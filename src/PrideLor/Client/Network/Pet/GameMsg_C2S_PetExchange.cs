/*
 * Sends the IDs of pets offered for exchange as a ushort count followed by each ID as a uint, in
 * list order.
 */
using System.Collections.Generic;

/// <summary>
/// GameMsg_C2S_PetExchange
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_PetExchange : GameMsgBase
    {
		public GameMsg_C2S_PetExchange() :
			base(GameMsgType.MSG_C2S_Pet_Exchange)
        {
		}
		public List<uint> m_listPetID = new List<uint>(); 
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The ushort cast limits the list to 65535 IDs. An empty list sends a zero count and
            // nothing more.
            DataOut.PutUShort((ushort)m_listPetID.Count);
            for(int i=0;i<m_listPetID.Count;++i)
            {
                DataOut.PutUInt(m_listPetID[i]);
            }
            return true;
        }
    }
}
