using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Row layout: ring item id uint, intimacy needed int.
    /// </summary>
    public class WeddingRingInfo : IStaticDataBase
    {
        public uint m_nItemID = 0;
        public int m_nIntimacy = 0;

        public uint ID
        {
            get { return m_nItemID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadUInt(ref m_nItemID);
            file.ReadInt(ref m_nIntimacy);
            return !file.IsFailed;
        }
    }
}
