/*
 * One piece entry: index, three strings for name, icon and atlas, demanded and owned uint counts,
 * a byte money type with its int amount, then a counted list of reward items.
 */
using System;
using System.Collections.Generic;
namespace PrideLor.Client.Network.Lantern
{
    public class LanternPieceInfo
    {
        public uint m_PieceIndex;
        public string m_PieceName = String.Empty;
        public string m_PieceIconName = String.Empty; 
        public string m_PieceAtlasName = String.Empty;
        public uint m_PieceDemanded;
        public uint m_PieceCount;
        public byte m_MoneyType;
        public int m_MoneyCount;

        public List<RewardItemElem> m_ListRewardItem = new List<RewardItemElem>();

        public LanternPieceInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetUInt();
            m_PieceName = DataIn.GetPerfixString();
            m_PieceIconName = DataIn.GetPerfixString();
            m_PieceAtlasName = DataIn.GetPerfixString();
            m_PieceDemanded = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();
            m_MoneyCount = DataIn.GetInt();

            RewardItemElem Item = null;
            // Despite its field-style name this is a local count. That many RewardItemElem records
            // are decoded and appended, so 0 leaves m_ListRewardItem empty.
            ushort m_ItemsCount = DataIn.GetUShort();
            for (int i = 0; i < m_ItemsCount; i++)
            {
                Item = new RewardItemElem();
                Item.doDecode(DataIn);
                m_ListRewardItem.Add(Item);
            }

        }
    }
}
