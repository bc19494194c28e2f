/*
 * Serializes a client-to-server message holding a list of ClothGroupItemInfo records. The caller
 * fills m_Cloth, then doEncode writes a ushort count followed by that many records, each encoded
 * by the record's own DoEncode.
 */
namespace PrideLor.Client.Network.StarShow
{
    using Item;
    using System.Collections.Generic;

    public class GameMsg_C2S_StarShow_SaveCloth : GameMsgBase
    {
        public List<ClothGroupItemInfo> m_Cloth;

        public GameMsg_C2S_StarShow_SaveCloth() : base(GameMsgType.MSG_C2S_StarShow_SaveCloth)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            ushort count = 0;
            // A null list is sent as a count of 0 with no records after it.
            if (this.m_Cloth != null)
            {
                count = (ushort) this.m_Cloth.Count;
            }
            DataOut.PutUShort(count);
            ClothGroupItemInfo info = null;
            for (ushort i = 0; i < count; i++)
            {
                info = this.m_Cloth[i];
                // A null entry is replaced by a default ClothGroupItemInfo. Every counted slot
                // then still writes one record, so the receiver's count matches the number of
                // records.
                if (info == null)
                {
                    info = new ClothGroupItemInfo();
                }
                info.DoEncode(DataOut);
            }
            return true;
        }

        private bool IsNull(ClothGroupItemInfo obj)
        {
            return (obj == null);
        }
    }
}
