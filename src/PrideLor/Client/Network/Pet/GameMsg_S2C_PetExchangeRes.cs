/// <summary>
/// GameMsg_S2C_PetExchangeRes
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_PetExchangeRes : GameMsgBase
    {
		public GameMsg_S2C_PetExchangeRes() :
			base(GameMsgType.MSG_S2C_Pet_ExchangeRes)
        {
		}
		/// <summary>
		/// Result code of the exchange; this byte is the whole body.
		/// </summary>
		public byte m_nErrorCode;
		public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only this one byte is read, so no pet data comes back with the result.
            m_nErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetExchangeRes();
        }
    }
}
