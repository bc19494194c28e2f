/*
 * Holds the user agreement text that a caller sets and releases; nothing is read from a stream
 * even though it derives from StaticDataMgrBase. After ReleaseContent, AgreementContent returns
 * null until SetContent is called again.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.UserAgreement
{
    public class UserAgreementMgr
            : StaticDataMgrBase
    {
        private string m_AgreementContent;

        public string AgreementContent
        {
            get
            {
                return m_AgreementContent;
            }
        }
        public void SetContent(string strData)
        {
            m_AgreementContent = strData;
        }
        public void ReleaseContent()
        {
            m_AgreementContent = null;
        }
    }
}
