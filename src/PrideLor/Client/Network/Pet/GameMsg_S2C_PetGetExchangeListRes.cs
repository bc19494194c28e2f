/*
 * Decodes one page of the pet exchange list: page number, m_nPetCount, then a separate ushort
 * count of PetExchangeMsgInfos entries. Each entry fills itself from the same read buffer, in
 * order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetGetExchangeListRes:GameMsgBase
    {
		public GameMsg_S2C_PetGetExchangeListRes() :
            base(GameMsgType.MSG_S2C_Pet_GetExchangePetListRes)
        {
		}
		public ushort m_nCurPage; //页码
		public ushort m_nPetCount; //此页数量
		public List<PetExchangeMsgInfos> m_listExchangeInfos = new List<PetExchangeMsgInfos>(); 
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nPetCount = DataIn.GetUShort();
            // The loop runs on this prefix, not on m_nPetCount, so the two values can differ and
            // the number of entries added equals this prefix.
            ushort listCount = DataIn.GetUShort();
            for (int i = 0; i < listCount; ++i)
            {
                PetExchangeMsgInfos exchangePet = new PetExchangeMsgInfos();
                exchangePet.doEncode(DataIn);
                m_listExchangeInfos.Add(exchangePet);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetGetExchangeListRes();
        }
    }
}
