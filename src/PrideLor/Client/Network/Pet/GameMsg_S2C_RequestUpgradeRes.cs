/// <summary>
/// GameMsg_S2C_RequestUpgradeRes
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// Upgrade result. It carries the same cost fields as the condition reply, plus the new pet
    /// info, but only on success.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeRes : GameMsgBase
    {
		public GameMsg_S2C_RequestUpgradeRes() :
			base(GameMsgType.MSG_S2C_RequestUpgradeRes)
        {
		}
		public byte	m_nErrorType;
		public uint    m_nUpgradePetID; 
		public uint    m_nUpgradeItemID; 
		public int    m_nUpgradeItemCount; 
		public uint    m_nUpgradeMagicID; 
		public int    m_nUpgradeMagicCount; 
		public byte    m_nUpgradeMoneyType; 
		public uint    m_nUpgradeMoneyCount; 
		public int    m_nUpgradeSucRate; 
		public PetBaseInfo m_NewPetInfo = new PetBaseInfo ();

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nUpgradePetID = DataIn.GetUInt();
            // With error 0, the item, magic, money and success-rate fields are read, followed by
            // the new PetBaseInfo; any other code ends the body after the pet ID. For example, a
            // reply with error 2 decoded into a fresh instance leaves m_nUpgradePetID set and
            // every other numeric field at 0, with m_NewPetInfo default-constructed.
            if (m_nErrorType == 0)
            {
                m_nUpgradeItemID = DataIn.GetUInt();
                m_nUpgradeItemCount = DataIn.GetInt();
                m_nUpgradeMagicID = DataIn.GetUInt();
                m_nUpgradeMagicCount = DataIn.GetInt();
                m_nUpgradeMoneyType = DataIn.GetByte();
                m_nUpgradeMoneyCount = DataIn.GetUInt();
                m_nUpgradeSucRate = DataIn.GetInt();
                m_NewPetInfo.DoDecode(DataIn);
            }
           return true;
        }


        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeRes();
        }

    }
}
