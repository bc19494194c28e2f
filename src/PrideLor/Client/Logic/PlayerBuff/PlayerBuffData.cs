using System.Collections.Generic;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.PlayerBuff
{
    /// <summary>
    /// The main player's buffs as the last full buff list gave them, less those removed since.
    /// </summary>
    public class PlayerBuffData
    {
        private static List<BuffInfo> s_ListBuff = new List<BuffInfo>();

        /// <summary>
        /// Replaces every buff held with the list from the server.
        /// </summary>
        public static void SerializeBuffData(List<BuffInfo> list)
        {
            s_ListBuff = new List<BuffInfo>();
            if (list != null)
            {
                s_ListBuff.AddRange(list);
            }
        }

        public static void RemoveGeneId(ushort geneId)
        {
            s_ListBuff.RemoveAll(b => b.m_nGeneID == geneId);
        }

        /// <summary>
        /// The buffs of one type, in the order the server sent them; empty when there are none.
        /// </summary>
        public static List<BuffInfo> GetByType(BuffType type)
        {
            List<BuffInfo> result = new List<BuffInfo>();
            for (int i = 0; i < s_ListBuff.Count; i++)
            {
                if (s_ListBuff[i].m_nBuffType == (byte)type)
                {
                    result.Add(s_ListBuff[i]);
                }
            }
            return result;
        }
    }
}
