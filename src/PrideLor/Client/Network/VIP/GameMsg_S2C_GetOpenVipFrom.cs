using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The ways the main player became VIP that still have an extra reward to fetch.
    /// </summary>
    public class GameMsg_S2C_GetOpenVipFrom : GameMsgBase
    {
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_S2C_GetOpenVipFrom() : base(GameMsgType.MSG_S2C_GetOpenVipFrom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_ListOpenVipFrom.Add(DataIn.GetByte());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOpenVipFrom();
        }
    }
}
