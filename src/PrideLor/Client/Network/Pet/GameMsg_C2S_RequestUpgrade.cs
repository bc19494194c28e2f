/// <summary>
/// GameMsg_C2S_RequestUpgrade
/// </summary>

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestUpgrade : GameMsgBase
    {
		public GameMsg_C2S_RequestUpgrade() :
			base(GameMsgType.MSG_C2S_RequestUpgrade)
        {
		}

		public uint    m_nUpgradePetID;
        public int	m_nMagicUsedCount;

		/// <summary>
		/// Sends the pet ID, then m_nMagicUsedCount as a signed int.
		/// GameMsg_C2S_RequestUpgradeCondition carries only the pet ID, so the count is what sets
		/// this body apart.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nUpgradePetID);
            DataOut.PutInt(m_nMagicUsedCount);
            return true;
        }
    }
}
