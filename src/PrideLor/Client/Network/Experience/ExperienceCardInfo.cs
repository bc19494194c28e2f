/*
 * Decodes and tracks the item types already tried with an experience card, along with a 16-bit use
 * counter.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Experience
{
    public class ExperienceCardInfo
    {
        public UInt16 m_HasUsedTime = 0;
        public List<UInt32> m_ListExperiencedItem = new List<uint>();

        public void doDecode(NetReadBuffer DataIn)
        {
            // A 16-bit count of item types comes first and the use counter comes last, after the
            // list. Decoding appends to the current list, so ClearData resets it before the object
            // is reused.
            UInt16 TypeLen = DataIn.GetUShort();
            UInt32 ItemType = 0;
            for (int i = 0; i < TypeLen; i++)
            {
                ItemType = DataIn.GetUInt();
                AddItem(ItemType);
            }
            m_HasUsedTime = DataIn.GetUShort();
        }

        public void AddItem(UInt32 itemType)
        {
            this.m_ListExperiencedItem.Add(itemType);
        }

        public void ClearData()
        {
            this.m_ListExperiencedItem.Clear();
            m_HasUsedTime = 0;
        }

        public bool HasUsedItem(UInt32 itemType)
        {
            // A linear scan for an exact match, which returns false for an empty or null list.
            if (this.m_ListExperiencedItem != null)
            {
                for (int i = 0; i < this.m_ListExperiencedItem.Count; i++)
                {
                    if (this.m_ListExperiencedItem[i] == itemType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
