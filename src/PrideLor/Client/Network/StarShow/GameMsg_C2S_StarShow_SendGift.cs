/*
 * Serializes a client-to-server message carrying a list of uint item values. The wire form is a
 * ushort count followed by one uint per entry.
 */
namespace PrideLor.Client.Network.StarShow
{
    using System.Collections.Generic;

    public class GameMsg_C2S_StarShow_SendGift : GameMsgBase
    {
        public List<uint> m_ItemList;

        public GameMsg_C2S_StarShow_SendGift() : base(GameMsgType.MSG_C2S_StarShow_SendGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            ushort count = 0;
            // If m_ItemList is null, only a count of 0 is written.
            if (this.m_ItemList != null)
            {
                count = (ushort) this.m_ItemList.Count;
            }
            DataOut.PutUShort(count);
            for (ushort i = 0; i < count; i++)
            {
                DataOut.PutUInt(this.m_ItemList[i]);
            }
            return true;
        }
    }
}
