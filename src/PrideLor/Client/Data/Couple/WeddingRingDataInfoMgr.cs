/*
 * Reads the wedding ring rows into a list through the base _Load and returns that same list. Load
 * gives false for a null or closed stream, and otherwise whether the stream has not failed.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    public class WeddingRingDataInfoMgr : StaticDataMgrBase
    {
        private List<WeddingRingInfo> m_Rings = new List<WeddingRingInfo>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<WeddingRingInfo>(file, m_Rings);
            return !file.IsFailed;
        }

        public List<WeddingRingInfo> GetAllWeddingRing()
        {
            return m_Rings;
        }
    }
}
