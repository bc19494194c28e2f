using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.CatWalk
{
    /// <summary>
    /// Holds the catwalk match rule text while the catwalk screens show it.
    /// </summary>
    public class CatWalkDataInfoMgr
    {
        private string m_strRuleData = null;

        public string StrRuleData
        {
            get { return m_strRuleData; }
            set { m_strRuleData = value; }
        }

        public void ReleaseRuleData()
        {
            m_strRuleData = null;
        }
    }
}
