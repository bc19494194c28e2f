using System.Collections.Generic;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The role's saved cloth groups and the group now worn, as the cloth group replies give them.
    /// </summary>
    public class ClothGroupData
    {
        public static byte m_nCurrentGroupID = 0;
        public static List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();

        /// <summary>
        /// Forgets the groups on logout or role switch.
        /// </summary>
        public static void ClearClothGroupCache()
        {
            m_nCurrentGroupID = 0;
            m_listClothGroup.Clear();
        }
    }
}
