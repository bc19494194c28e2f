/*
 * Server message carrying a block of raw bytes: a bool flag, a ushort length, then that many bytes
 * copied one at a time into m_BuffData.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_SerializeItemInfo : GameMsgBase
    {
        public bool m_IsEnd;
        public byte[] m_BuffData;

        public GameMsg_S2C_SerializeItemInfo() : base(GameMsgType.MSG_S2C_SerializeItemInfo)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsEnd = DataIn.GetBool();

            // A new array sized by this length is allocated on every decode. A length of 0 gives
            // an empty array, and 65535 bytes is the most one message can carry.
            ushort data_size = DataIn.GetUShort();
            m_BuffData = new byte[data_size];
            for (ushort i = 0; i < data_size; ++i)
            {
                m_BuffData[i] = DataIn.GetByte();
            }


            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SerializeItemInfo();
        }
    }
   
}
