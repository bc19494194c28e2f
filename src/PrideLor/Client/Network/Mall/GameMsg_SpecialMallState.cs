/*
 * Asks for the state of the special mall sections and parses the reply. The request has no body.
 * The reply carries a state byte and a title for each of group buying, limited edition and
 * auction, plus an auction rule string.
 */
namespace PrideLor.Client.Network.Mall
{
    public class GameMsg_C2S_RequestSpecialMallState : GameMsgBase
    {
        public GameMsg_C2S_RequestSpecialMallState()
            : base(GameMsgType.MSG_C2S_RequestSpecialMallState)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    public class GameMsg_S2C_RequestSpecialMallStateRes : GameMsgBase
    {
        public byte m_GroupBuyingState;
        public byte m_LimitedEditionState;
        public byte m_AuctionState;
        public string m_GroupBuyingTitle = string.Empty;
        public string m_LimitedEditionTitle = string.Empty;
        public string m_AuctionTitle = string.Empty;
        public string m_AuctionRule = string.Empty;

        public GameMsg_S2C_RequestSpecialMallStateRes()
            : base(GameMsgType.MSG_S2C_RequestSpecialMallStateRes)
        {
        }

        /// <summary>
        /// Each state byte is followed at once by its own title, and the auction rule comes last.
        /// The reads therefore interleave rather than follow the order the fields are declared in.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroupBuyingState = DataIn.GetByte();
            m_GroupBuyingTitle = DataIn.GetPerfixString();
            m_LimitedEditionState = DataIn.GetByte();
            m_LimitedEditionTitle = DataIn.GetPerfixString();
            m_AuctionState = DataIn.GetByte();
            m_AuctionTitle = DataIn.GetPerfixString();
            m_AuctionRule = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSpecialMallStateRes();
        }
    }
}
