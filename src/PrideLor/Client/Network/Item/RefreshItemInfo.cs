/*
 * Decodes one slot record of a batch refresh: column, index and a presence flag, then, if the flag
 * is set, the item type and the item's own fields.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
namespace PrideLor.Client.Network.Item
{
    public class RefreshItemInfo
    {
        public UInt16 m_nColumn;
        public UInt16 m_nIndex;
        public uint m_nItemType;
        public CItemBase m_ItemBase;
        public RefreshItemInfo()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            bool exist = DataIn.GetBool();
            // When the flag is false, m_nItemType and m_ItemBase keep their defaults. m_ItemBase
            // is also null for a type that CreateItem rejects, after a bug report is broadcast.
            if (exist)
            {
                m_nItemType = DataIn.GetUInt();              
                CItemBase itemBase = CItemBase.CreateItem(m_nItemType);
                if (itemBase != null)
                {
                    itemBase.doDecode(DataIn);
                    itemBase.m_nColumn = m_nColumn;
                    itemBase.m_nIndex = m_nIndex;
                    m_ItemBase = itemBase;
                }
                else
                {
                    m_ItemBase = null;
                    string str = "GameMsg_S2C_RefreshItem Decode Error_ItemType: " + m_nItemType + " Not Exist in iteminfo";
                    Messenger<string>.Broadcast("Item_BugReport", str, MessengerMode.DONT_REQUIRE_LISTENER);
                }
            }
        }

    };
}
