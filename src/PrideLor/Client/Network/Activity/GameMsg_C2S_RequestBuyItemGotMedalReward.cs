namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Claims one buy-item-for-medal tier; only the tier byte is sent.
    /// </summary>
    public class GameMsg_C2S_RequestBuyItemGotMedalReward : GameMsgBase
    {
        public byte m_nIndex = 0;

        public GameMsg_C2S_RequestBuyItemGotMedalReward() : base(GameMsgType.MSG_C2S_RequestBuyItemGotMedalReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nIndex);
            return true;
        }
    }
}
