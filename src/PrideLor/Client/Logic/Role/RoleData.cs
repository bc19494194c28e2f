using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The main role's item packet, gathered from the item chunks the server sends after login.
    /// The role is built only once the last chunk has come.
    /// </summary>
    public class RoleData
    {
        public static bool m_HasRecPlayerItemData = false;
        public static NetReadBuffer m_ItemNetBuffer = null;

        private static List<byte> m_ItemBytes = new List<byte>();

        /// <summary>
        /// Adds one chunk; the end chunk turns the gathered bytes into m_ItemNetBuffer. A chunk
        /// after a finished packet starts a new one.
        /// </summary>
        public static void AddItemData(byte[] data, bool isEnd)
        {
            if (m_HasRecPlayerItemData)
            {
                m_HasRecPlayerItemData = false;
                m_ItemNetBuffer = null;
                m_ItemBytes.Clear();
            }
            if (data != null)
            {
                m_ItemBytes.AddRange(data);
            }
            if (isEnd)
            {
                m_ItemNetBuffer = new NetReadBuffer(m_ItemBytes.ToArray());
                m_ItemBytes.Clear();
                m_HasRecPlayerItemData = true;
            }
        }

        public static void ClearCache()
        {
            m_HasRecPlayerItemData = false;
            m_ItemNetBuffer = null;
            m_ItemBytes.Clear();
        }
    }
}
