/// <summary>
/// GameMsg_C2S_PetGetExchangeList
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// Paged request for the exchange pet list.
    /// </summary>
    public class GameMsg_C2S_PetGetExchangeList : GameMsgBase
    {
		public GameMsg_C2S_PetGetExchangeList() :
			base(GameMsgType.MSG_C2S_Pet_GetExchangePetList)
        {
		}
		public ushort m_nCurPage;//请求页码
		public ushort m_nCount;//请求个数
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes the page number, then the number of entries wanted, both as ushort and in
            // that order.
            DataOut.PutUShort(m_nCurPage);
            DataOut.PutUShort(m_nCount);
            return true;
        }
    }
}
