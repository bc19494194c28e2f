using System.Collections.Generic;
using PrideLor.Client.Network.RedEnvelope;

namespace PrideLor.Client.Logic.RedEnvelope
{
    /// <summary>
    /// The dance group red envelopes as the server last sent them: the list, whether the red
    /// envelope function is open, the anonymity setting and how many envelopes can still be opened.
    /// </summary>
    public class RedEnvelopeData
    {
        private static RedEnvelopeData s_Instance = null;

        public static RedEnvelopeData RedEnvelopeDataInstance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new RedEnvelopeData();
                }
                return s_Instance;
            }
        }

        public List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();

        public bool IsOpen { get; set; }

        public bool Aonoymity { get; set; }

        public int CanOpenNum { get; set; }

        /// <summary>
        /// The count is taken again from the list: envelopes neither opened by me nor used up.
        /// </summary>
        public void SetRedEnvelopeList(bool isOpen, bool anonymity, List<RedEnvelopeInfo> list)
        {
            IsOpen = isOpen;
            Aonoymity = anonymity;
            m_ListRedEnvelopeInfo = list != null ? list : new List<RedEnvelopeInfo>();

            int num = 0;
            for (int i = 0; i < m_ListRedEnvelopeInfo.Count; ++i)
            {
                if (!m_ListRedEnvelopeInfo[i].m_HasReceived && !m_ListRedEnvelopeInfo[i].m_HasFinish)
                {
                    ++num;
                }
            }
            CanOpenNum = num;
        }

        public void SetOpened(uint redEnvelopeId, uint receivedTime)
        {
            for (int i = 0; i < m_ListRedEnvelopeInfo.Count; ++i)
            {
                RedEnvelopeInfo info = m_ListRedEnvelopeInfo[i];
                if (info.m_RedEnvelopeId == redEnvelopeId)
                {
                    if (!info.m_HasReceived && CanOpenNum > 0)
                    {
                        --CanOpenNum;
                    }
                    info.m_HasReceived = true;
                    info.m_ReceivedTime = receivedTime;
                    return;
                }
            }
            if (CanOpenNum > 0)
            {
                --CanOpenNum;
            }
        }
    }
}
