using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Model
{
    /// <summary>
    /// The dance mode table, keyed by mode id (uint keys in an XQHashtable).
    /// </summary>
    public class CModelInfoManager : StaticDataMgrBase
    {
        private XQHashtable m_Models = new XQHashtable();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CModelInfo>(file, m_Models);
            return !file.IsFailed;
        }

        public CModelInfo GetModelByID(byte nModelID)
        {
            return m_Models[(uint)nModelID] as CModelInfo;
        }

        public XQHashtable GetAllModel()
        {
            return m_Models;
        }
    }
}
