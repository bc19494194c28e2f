/*
 * Server reply to removing a buff: the ushort gene id followed by an error string, which is empty
 * before decoding.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_UnApplyBuff : GameMsgBase
    {
        public ushort m_GeneId;
        public string m_strError = string.Empty;

        public GameMsg_S2C_UnApplyBuff():base(GameMsgType.MSG_S2C_UnApplyBuff)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GeneId = DataIn.GetUShort();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnApplyBuff();
        }
    }
}
