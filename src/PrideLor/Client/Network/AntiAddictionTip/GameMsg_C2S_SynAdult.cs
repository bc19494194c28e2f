/*
 * Sends one byte, m_nAdult, as the whole payload. The field has no initializer, so it goes out as
 * 0 unless set.
 */
namespace PrideLor.Client.Network.AntiAddictionTip
{
    public class GameMsg_C2S_SynAdult : GameMsgBase
    {
        public byte m_nAdult;

        public GameMsg_C2S_SynAdult()
            : base(GameMsgType.MSG_C2S_SyncAdult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nAdult);
            return true;
        }
    }
}
