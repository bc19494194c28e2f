/*
 * Builds the client's auction bid request, writing the lot index as a ushort, then the item ID and
 * bid price as uints. It has neither a decoder nor a CreateMsg factory.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Bids m_BidPrice M coin on one auction lot.
    /// </summary>
    public class GameMsg_C2S_RequestAuctionBid : GameMsgBase
    {
        public ushort m_ItemIndex;
        public uint m_ItemID;
        public uint m_BidPrice;

        public GameMsg_C2S_RequestAuctionBid() : base(GameMsgType.MSG_C2S_RequestAuctionBid)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_ItemIndex);
            DataOut.PutUInt(m_ItemID);
            DataOut.PutUInt(m_BidPrice);
            return true;
        }
    }
}
