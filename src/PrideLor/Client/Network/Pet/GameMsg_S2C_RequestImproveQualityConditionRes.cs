/*
 * Incoming cost of improving a pet's quality: doDecode reads the pet ID, the required item ID, a
 * signed item count, a money-type byte and an unsigned money amount, in that order.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestImproveQualityConditionRes : GameMsgBase
    {
        //InComing
        public uint m_nImprovePetID = 0;
        public uint m_nImproveItemID = 0;
        public int m_nImproveItemCount = 0;
        public byte m_nImproveMoneyType = 0;
        public uint m_nImproveMoneyCount = 0;

        //OutGoing

        public GameMsg_S2C_RequestImproveQualityConditionRes()
            : base(GameMsgType.MSG_S2C_RequestImproveQualityConditionRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nImprovePetID = DataIn.GetUInt();
            m_nImproveItemID = DataIn.GetUInt();
            // The item count is the only signed field here and is read with GetInt; the other
            // numeric reads are unsigned.
            m_nImproveItemCount = DataIn.GetInt();
            m_nImproveMoneyType = DataIn.GetByte();
            m_nImproveMoneyCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestImproveQualityConditionRes();
        }
    }
}
