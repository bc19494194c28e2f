using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Intimacy needed for each couple title level. File layout: ushort count, then (level byte,
    /// total intimacy int) pairs.
    /// </summary>
    public class CoupleIntimacyDataInfoMgr
    {
        private Dictionary<byte, int> m_TotalByLevel = new Dictionary<byte, int>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            m_TotalByLevel.Clear();
            ushort num = file.ReadUShort();
            for (ushort i = 0; i < num && !file.IsFailed; ++i)
            {
                byte level = file.ReadByte();
                m_TotalByLevel[level] = file.ReadInt();
            }
            return !file.IsFailed;
        }

        /// <summary>
        /// 0 for a level with no row.
        /// </summary>
        public uint GetTotleIntimacyByLev(byte nLevel)
        {
            int total;
            return m_TotalByLevel.TryGetValue(nLevel, out total) ? (uint)total : 0;
        }
    }
}
