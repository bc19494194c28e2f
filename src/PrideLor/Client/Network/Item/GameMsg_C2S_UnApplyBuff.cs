/*
 * Client request whose only body is the ushort m_GeneId, written by doEncode.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_C2S_UnApplyBuff : GameMsgBase
    {
        public ushort m_GeneId;

        public GameMsg_C2S_UnApplyBuff() : base(GameMsgType.MSG_C2S_UnApplyBuff)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_GeneId);
            return true;
        }

    };
}
