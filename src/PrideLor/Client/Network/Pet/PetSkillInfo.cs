/*
 * Holds one pet skill as sent by the server: ID, name, icon atlas and sprite names, activation
 * flag, current and max level, upgrade cost and three description texts. DoDecode reads them in
 * declaration order, and PetBaseInfo, PetExchangeMsgInfos and PlayerPetSkill call it once per list
 * element, so the number of reads it makes decides where the next skill begins.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// 宠物所拥有的技能
    /// </summary>
    public class PetSkillInfo
    {
        public ushort m_nSkillID = 0;                                               // 技能ID
        public string m_strSkillName = string.Empty;                                // 技能名称
        public string m_strSkillAtlasName = string.Empty;                           // 技能图集名
        public string m_strSkillSpriteName = string.Empty;                          // 技能图标名
        public bool m_bSkillActived = false;                                        //技能是否激活
        public ushort m_nSkillCurLevel = 0;                                         //技能当前等级 for 学习或者激活技能
        public ushort m_nSkillMaxLevel = 0;                                         //技能最大等级 for 学习或者激活技能

        public byte m_nUpdateMoneyType = 0;                                         // 更新技能需要货币类型，仅仅当技能已经激活或者学习才有效
        public uint m_nUpdateMoneyCount = 0;                                        // 技能更新需要货币数量

        public string m_strCurDescription = string.Empty;                           //当前等级的属性加成信息 for 技能已经激活或者学习
        public string m_strNextDescription = string.Empty;                          //下一等级的属性加成信息 for 技能已经激活或者学习
        public string m_strActiveDescription = string.Empty;                        //技能的激活需求信息，包括需要宠物等级多少级，需要什么道具以及道具的数量 for 技能未激活
        /// <summary>
        /// Reads a fixed sequence that includes six prefixed strings; adding or moving a read here
        /// shifts every later skill in the list and every field the calling decoder reads
        /// afterward.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nSkillID = DataIn.GetUShort();
            m_strSkillName = DataIn.GetPerfixString();
            m_strSkillAtlasName = DataIn.GetPerfixString();
            m_strSkillSpriteName = DataIn.GetPerfixString();
            m_bSkillActived = DataIn.GetBool();
            m_nSkillCurLevel = DataIn.GetUShort();
            m_nSkillMaxLevel = DataIn.GetUShort();
            m_nUpdateMoneyType = DataIn.GetByte();
            m_nUpdateMoneyCount = DataIn.GetUInt();
            m_strCurDescription = DataIn.GetPerfixString();
            m_strNextDescription = DataIn.GetPerfixString();
            m_strActiveDescription = DataIn.GetPerfixString();
        }
    }
}
