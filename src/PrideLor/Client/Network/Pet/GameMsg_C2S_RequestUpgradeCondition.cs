/// <summary>
/// GameMsg_C2S_RequestUpgradeCondition
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestUpgradeCondition : GameMsgBase
    {
		public GameMsg_C2S_RequestUpgradeCondition() :
			base(GameMsgType.MSG_C2S_RequestUpgradeCondition)
        {
		}

		public uint    m_nUpgradePetID; 

		public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is only the pet ID. GameMsg_S2C_RequestUpgradeConditionRes decodes a pet ID
            // followed by item, magic, money and success-rate fields.
            DataOut.PutUInt(m_nUpgradePetID);
            return true;
        }
    }
}
