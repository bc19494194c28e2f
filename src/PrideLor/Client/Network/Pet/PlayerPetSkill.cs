/*
 * Holds one pet's skill set, keyed by pet ID: two int counters and the dance and fight skill
 * lists. DoDecode fills it from the buffer, GetAllLearnedSkillList joins the lists, and
 * PetBaseInfo.SetPetSkill takes over the counters and the list references.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    /// <summary>
    /// 宠物所拥有的技能
    /// </summary>
    public class PlayerPetSkill
    {
        public uint m_nPetID = 0;                                                   // 宠物ID
        public int m_nDanceSkillCount = 0;
        public int m_nFightSkillCount = 0;
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();      //舞术技能列表
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();      //战斗技能列表

        /// <summary>
        /// Returns a new list, dance skills first and then fight skills; its elements are the same
        /// objects as those in the source lists.
        /// </summary>
        public List<PetSkillInfo> GetAllLearnedSkillList()
        {
            List<PetSkillInfo> AllSkillList = new List<PetSkillInfo>();

            int skill_count = m_listDanceSkill.Count;
            for (int i = 0; i < skill_count; ++i)
            {
                AllSkillList.Add(m_listDanceSkill[i]);
            }

            skill_count = m_listFightSkill.Count;
            for (int i = 0; i < skill_count; ++i)
            {
                AllSkillList.Add(m_listFightSkill[i]);
            }

            return AllSkillList;
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_nDanceSkillCount = DataIn.GetInt();
            m_nFightSkillCount = DataIn.GetInt();

            int DanceSkillCount = DataIn.GetUShort();
            for (int i = 0; i < DanceSkillCount; i++)
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listDanceSkill.Add(petSkill);
            }

            // The variable is reused for the second ushort count, which fills the fight list; for
            // example, counts of 3 and then 0 give three dance skills and no fight skills.
            DanceSkillCount = DataIn.GetUShort();
            for (int i = 0; i < DanceSkillCount; i++)
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listFightSkill.Add(petSkill);
            }
        }
    }
}
