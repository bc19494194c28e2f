/*
 * Decodes one role's outfit combinations. A result code, the role ID and a gender flag come first,
 * and only on success do the outfit groups and a table of cloth skin entries follow. The early
 * return keeps the decoder from reading a body that is absent on failure, and it leaves both
 * collections null.
 */
using System.Collections.Generic;

using UnityEngine;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 请求男女装搭配列表返回
    /// </summary>
    public class GameMsg_S2C_TShow_RequestRoleClothGroupsRes : GameMsgBase
    {
        /// <summary>
		/// 请求男女装搭配列表结果
		/// </summary>
		public ETShowRequestRoleClothGroupsRes m_eResult;

        /// <summary>
        /// 角色ID
        /// </summary>
        public uint m_nRoleID;

        /// <summary>
        /// 是否男装
        /// </summary>
        public bool m_isBoy;

        /// <summary>
        /// T台男女装搭配列表
        /// </summary>
        public List<TShowClothGroup> m_listClothGroups;

        /// <summary>
        /// 衣服的皮肤
        /// </summary>
        public Dictionary<uint, uint> m_dicClothEffect;

        public GameMsg_S2C_TShow_RequestRoleClothGroupsRes() : base(GameMsgType.MSG_S2C_TShow_RequestRoleClothGroupsRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_eResult = (ETShowRequestRoleClothGroupsRes)DataIn.GetByte();
            m_nRoleID = DataIn.GetUInt();
            // Only a byte equal to 1 means male; any other value, including 2, reads as false.
            m_isBoy = DataIn.GetByte() == 1;

            //请求成功,继续解析包数据,否则终止
            if (m_eResult != ETShowRequestRoleClothGroupsRes.ESUCCESS)
            {
                return true;
            }

            // Each TShowClothGroup reads its own fields, so the count must match the groups
            // actually sent.
            ushort nGroupCount = DataIn.GetUShort();
            if (nGroupCount > 0)
            {
                m_listClothGroups = new List<TShowClothGroup>();
                for (int i = 0; i < nGroupCount; ++i)
                {
                    TShowClothGroup clothGroup = new TShowClothGroup();
                    clothGroup.doDecode(DataIn);
                    m_listClothGroups.Add(clothGroup);
                }
            }
            //add附加装扮服装皮肤数据
            ushort nClothEffect = DataIn.GetUShort();
            // The skin table is read even when there are no groups, because its count always
            // follows the group block.
            if (nClothEffect > 0)
            {
                m_dicClothEffect = new Dictionary<uint, uint>();
                for (int i = 0; i < nClothEffect; ++i)
                {
                    // The key arrives as a byte and is widened to uint for the dictionary.
                    byte nClothKey = DataIn.GetByte();
                    uint nClothID = DataIn.GetUInt();
                    // A repeated key overwrites the earlier entry, so the last one sent wins. For
                    // example, keys 3 and 3 with IDs 10 and 20 leave key 3 mapped to 20.
                    if (m_dicClothEffect.ContainsKey(nClothKey))
                    {
                        m_dicClothEffect[nClothKey] = nClothID;
                    }
                    else
                    {
                        m_dicClothEffect.Add(nClothKey, nClothID);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestRoleClothGroupsRes();
        }
    }
}
