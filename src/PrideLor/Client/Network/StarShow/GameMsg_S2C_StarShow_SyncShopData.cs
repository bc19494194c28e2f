/*
 * Decodes a server push of shop data. It reads a uint m_nMedalId, then a ushort count of
 * StarShowMallInfo records. Each record consumes its own bytes from the buffer through DoDecode
 * before the next one is read.
 */
namespace PrideLor.Client.Network.StarShow
{
    using System.Collections.Generic;
    using Item;

    public class GameMsg_S2C_StarShow_SyncShopData : GameMsgBase
    {
        public uint m_nMedalId;
        public List<StarShowMallInfo> m_InfoList;

        public GameMsg_S2C_StarShow_SyncShopData() : base(GameMsgType.MSG_S2C_StarShow_SyncShopData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nMedalId = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            StarShowMallInfo item = null;
            // A fresh list is built on every decode. A count of 0 yields an empty list.
            this.m_InfoList = new List<StarShowMallInfo>();
            for (ushort i = 0; i < count; i++)
            {
                item = new StarShowMallInfo();
                item.DoDecode(DataIn);
                this.m_InfoList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncShopData();
        }
    }
}
