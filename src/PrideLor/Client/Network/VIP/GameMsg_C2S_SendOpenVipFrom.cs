using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Tells the server the ways the VIP window was opened from (an empty list when it closes).
    /// </summary>
    public class GameMsg_C2S_SendOpenVipFrom : GameMsgBase
    {
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_C2S_SendOpenVipFrom() : base(GameMsgType.MSG_C2S_SendOpenVipFrom)
        {
        }

        /// <summary>
        /// A ushort count then one byte per entry, as GameMsg_S2C_GetOpenVipFrom reads it.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            List<byte> list = m_ListOpenVipFrom ?? new List<byte>();
            DataOut.PutUShort((ushort)list.Count);
            for (int i = 0; i < list.Count; ++i)
            {
                DataOut.PutByte(list[i]);
            }
            return true;
        }
    }
}
