/*
 * Loads the achievement table into a hashtable and serves rows by id or as a whole.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Achieve
{
    public class CAchieveInfoManager : StaticDataMgrBase
    {
        private XQHashtable m_Achieves = new XQHashtable();
        public int m_nCount = 0;

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CAchieveInfo>(file, m_Achieves);
            m_nCount = m_Achieves.Count;
            return !file.IsFailed;
        }

        public CAchieveInfo GetByID(uint nID)
        {
            // nID is boxed as uint, so it matches only keys stored as uint. A missing id gives
            // null, and so does a value of another type.
            return m_Achieves[nID] as CAchieveInfo;
        }

        public XQHashtable GetAllAchieve()
        {
            return m_Achieves;
        }
    }
}
