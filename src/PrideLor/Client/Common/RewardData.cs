using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Equalize results waiting to be shown: pushed when they arrive, taken once by the equalize
    /// window.
    /// </summary>
    public class RewardData
    {
        private static List<EqualizeInfo> m_ListEqualize = new List<EqualizeInfo>();

        public static bool HasEqualize
        {
            get { return m_ListEqualize.Count > 0; }
        }

        public static void PushEqualizeInfo(List<EqualizeInfo> listInfo)
        {
            if (listInfo != null)
            {
                m_ListEqualize.AddRange(listInfo);
            }
        }

        /// <summary>
        /// Gives every waiting result and forgets them; null when none waits.
        /// </summary>
        public static List<EqualizeInfo> PopEqualizeInfo()
        {
            if (m_ListEqualize.Count == 0)
            {
                return null;
            }
            List<EqualizeInfo> list = m_ListEqualize;
            m_ListEqualize = new List<EqualizeInfo>();
            return list;
        }
    }
}
