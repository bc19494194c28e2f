/*
 * Decodes the success reply for a buy-item-for-medal tier claim, whose body is one byte: the
 * claimed tier index.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// A buy-item-for-medal tier was claimed; the tier.
    /// </summary>
    public class GameMsg_S2C_RequestBuyItemGotMedalRewardSuc : GameMsgBase
    {
        public byte m_nIndex = 0;

        public GameMsg_S2C_RequestBuyItemGotMedalRewardSuc() : base(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The index is a single byte on the wire, so it can only be 0 to 255.
            m_nIndex = DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a new instance whose m_nIndex stays 0 until doDecode runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyItemGotMedalRewardSuc();
        }
    }
}
