/// <summary>
/// GameMsg_S2C_RequestUpgradeConditionRes
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// Reply listing what an upgrade needs. Every field is read unconditionally, and there is no
    /// error byte.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeConditionRes : GameMsgBase
    {
		public GameMsg_S2C_RequestUpgradeConditionRes() :
			base(GameMsgType.MSG_S2C_RequestUpgradeConditionRes)
        {
		}

		public uint    m_nUpgradePetID; 
		public uint    m_nUpgradeItemID; 
		public int    m_nUpgradeItemCount; 
		public uint    m_nUpgradeMagicID; 
		public int m_nUpgradeMagicCount; 
		public byte    m_nUpgradeMoneyType; 
		public uint    m_nUpgradeMoneyCount; 
		public int    m_nUpgradeSucRate; 

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fields are read in declaration order: pet ID, item ID, signed item count, magic ID,
            // signed magic count, money type byte, money count, then the signed success rate.
            // GameMsg_S2C_RequestUpgradeRes reads the same sequence from item ID onward, after its
            // error byte and pet ID.
            m_nUpgradePetID = DataIn.GetUInt();
            m_nUpgradeItemID = DataIn.GetUInt();
            m_nUpgradeItemCount = DataIn.GetInt();
            m_nUpgradeMagicID = DataIn.GetUInt();
            m_nUpgradeMagicCount = DataIn.GetInt();
            m_nUpgradeMoneyType = DataIn.GetByte();
            m_nUpgradeMoneyCount = DataIn.GetUInt();
            m_nUpgradeSucRate = DataIn.GetInt();
            return true;
        }


        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeConditionRes();
        }

    }
}
