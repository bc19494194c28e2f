namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// In the heart-beat match a dancer picked a partner.
    /// </summary>
    public class GameMsg_S2C_SelectPartner : GameMsgBase
    {
        public uint m_SelectorID;
        public uint m_PartnerID;

        public GameMsg_S2C_SelectPartner() : base(GameMsgType.MSG_S2C_SelectPartner)
        {
        }

        /// <summary>
        /// Wire order: selector role id, partner role id.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SelectorID = DataIn.GetUInt();
            m_PartnerID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectPartner();
        }
    }
}
