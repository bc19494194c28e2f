/*
 * Decodes the server's headline reply. The whole body is one StarShowHeadlineInfo, which reads
 * itself from the buffer.
 */
namespace PrideLor.Client.Network.StarShow
{

    public class GameMsg_S2C_StarShow_GetHeadlineInfoRes : GameMsgBase
    {
        public StarShowHeadlineInfo m_HeadlineInfo;

        public GameMsg_S2C_StarShow_GetHeadlineInfoRes() : base(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new object is created on every decode, so a reused message instance never keeps
            // data from an earlier decode.
            this.m_HeadlineInfo = new StarShowHeadlineInfo();
            this.m_HeadlineInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetHeadlineInfoRes();
        }
    }
}
