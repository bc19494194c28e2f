/// <summary>
/// GameMsg_S2C_RequestImproveQualityRes
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// Result of a quality improvement request. The cost fields and new pet info are filled only on
    /// success.
    /// </summary>
    public class GameMsg_S2C_RequestImproveQualityRes : GameMsgBase
    {
		public GameMsg_S2C_RequestImproveQualityRes() :
			base(GameMsgType.MSG_S2C_RequestImproveQualityRes)
        {
		}

        public byte    m_nErrorType; 
		public uint    m_nImprovePetID; 
		public uint    m_nImproveItemID; 
        public int    m_nImproveItemCount; 
		public byte    m_nImproveMoneyType; 
		public uint    m_nImproveMoneyCount; 
		public PetBaseInfo    m_NewPetInfo = new PetBaseInfo ();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nImprovePetID = DataIn.GetUInt();
            // Error 0 means success, and only then do the item ID, signed item count, money type
            // byte, money count and new PetBaseInfo follow. On any other code the body ends after
            // the pet ID, and those fields keep their defaults: 0 and a default-constructed
            // PetBaseInfo.
            if(m_nErrorType ==0)
            {
                m_nImproveItemID = DataIn.GetUInt();
                m_nImproveItemCount = DataIn.GetInt();
                m_nImproveMoneyType = DataIn.GetByte();
                m_nImproveMoneyCount = DataIn.GetUInt();
                m_NewPetInfo.DoDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestImproveQualityRes();
        }

    }
}
