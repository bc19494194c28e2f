/*
 * Decodes the server's gift reply. The fields are read in this order: a result byte, a bool
 * m_NeedShowTips, a uint m_nAddFavor, and then a ushort count of uint item values.
 */
namespace PrideLor.Client.Network.StarShow
{
    using PrideLor.Client.Common;
    using System.Collections.Generic;

    public class GameMsg_S2C_StarShow_SendGiftRes : GameMsgBase
    {
        public List<uint> m_ItemList;
        public bool m_NeedShowTips;
        public uint m_nAddFavor;
        public StarShowGiftRes m_Res;

        public GameMsg_S2C_StarShow_SendGiftRes() : base(GameMsgType.MSG_S2C_StarShow_SendGiftRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result is cast from a byte without a range check.
            this.m_Res = (StarShowGiftRes) DataIn.GetByte();
            this.m_NeedShowTips = DataIn.GetBool();
            this.m_nAddFavor = DataIn.GetUInt();
            // The list is created before the count is read. A count of 0 leaves it empty, never
            // null.
            this.m_ItemList = new List<uint>();
            ushort count = DataIn.GetUShort();
            for (ushort i = 0; i < count; i++)
            {
                this.m_ItemList.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SendGiftRes();
        }
    }
}
