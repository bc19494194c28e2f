/*
 * Pairs a one-byte group ID with an unsigned added value, both set by the constructor.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public class StoneAddedValueInfo
    {
        public byte m_nGroupID;
        public uint m_nAddedValue;

        public StoneAddedValueInfo(byte groupID, uint addedVal)
        {
            m_nGroupID = groupID;
            m_nAddedValue = addedVal;
        }
    }
}
