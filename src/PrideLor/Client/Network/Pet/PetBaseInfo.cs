/*
 * Holds one pet's full state and reads it from the network in a fixed order: identity, growth,
 * endurance, quality, skill-reset cost, two skill counters and two ushort-prefixed skill lists.
 * GetAllLearnedSkillList joins the dance and fight lists, and GetSkillInfoByID searches that
 * joined list. SetPetSkill and SetPetInfo overwrite parts of the record from PlayerPetSkill and
 * PlayerPet, so a record can be refreshed from those types without decoding again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class PetBaseInfo
    {
        public uint     m_nPetID = 0;                                                   // 宠物ID
        public ushort   m_nPetTypeID = 0;                                               // 宠物类型
        public string   m_strPetOrgName = string.Empty;                                 // 宠物原名
        public string   m_strPetNickname = string.Empty;                                // 宠物昵称
        public byte     m_nPotential = 0;                                               // 宠物潜能，决定属性范围,1最高。取代之前的品质
        public byte     m_nPetAttribute = 0;                                            // 宠物种族属性
        public ushort   m_nPetLevel = 0;                                                // 宠物等级
        public ushort   m_nPetMaxLevel = 0;                                             // 宠物能达到的最大等级，决定成长属性高低，0最高   
        public uint     m_nPetCurExp = 0;                                               // 宠物当前等级经验，当前经验 = 0，表示显示进度条 满值。否则，显示精确的 x/10格前进度条              
        public uint     m_nPetMaxExpCurLevel = 0;                                       // 宠物当前等级需要的经验,0表示显示进度条 满值。                     
        public ushort   m_nPetCurEndurance = 0;                                         // 宠物当前疲劳值
        public ushort   m_nPetMaxEndurance = 0;                                         // 宠物最大疲劳值
        public float    m_nRecoveryTime = 0f;                                           // 疲劳恢复倒计时(毫秒),大于0表示距离疲劳恢复时间
        public bool     m_bCanImproveQuality = false;                                   // 宠物是否可以提升品质
        public byte     m_nPetQuality = 0;                                              // 宠物品质，0最高        
        public bool     m_bCanUpgrade = false;                                          // 宠物是否可以进行进化(提升品质必定满足可以进化条件，提升品质优先级大于进化。)        
        public byte     m_nPetUpgradeProgress = 0;                                      // 宠物当前进化次数，不同种类宠物，进化线路不同。所以，需要同时考虑种类和进化次数

        public byte     m_nSkillResetMoneyType = 0;                                     // 宠物技能重置货币类型
        public uint     m_nSkillResetMoneyCount = 0;                                    // 宠物技能重置需要货币数量

        public int m_nDanceSkillCount = 0;
        public int m_nFightSkillCount = 0;
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();

        /// <summary>
        /// Each read continues where the previous one stopped, so one extra, missing or reordered
        /// read shifts every later field, including whatever the enclosing message reads after this
        /// block.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_nPetTypeID = DataIn.GetUShort();
            m_strPetOrgName = DataIn.GetPerfixString();
            m_strPetNickname = DataIn.GetPerfixString();
            m_nPotential = DataIn.GetByte();
            m_nPetAttribute = DataIn.GetByte();
            m_nPetLevel = DataIn.GetUShort();
            m_nPetMaxLevel = DataIn.GetUShort();
            m_nPetCurExp = DataIn.GetUInt();
            m_nPetMaxExpCurLevel = DataIn.GetUInt();
            m_nPetCurEndurance = DataIn.GetUShort();
            m_nPetMaxEndurance = DataIn.GetUShort();
            m_nRecoveryTime = DataIn.GetFloat();
            m_bCanImproveQuality = DataIn.GetBool();
            m_nPetQuality = DataIn.GetByte();
            m_bCanUpgrade = DataIn.GetBool();
            m_nPetUpgradeProgress = DataIn.GetByte();
            m_nSkillResetMoneyType = DataIn.GetByte();
            m_nSkillResetMoneyCount = DataIn.GetUInt();

            // These two ints are sent separately from the lists below and are not checked against
            // the list lengths.
            m_nDanceSkillCount = DataIn.GetInt();
            m_nFightSkillCount = DataIn.GetInt();

            // The lists are appended to without clearing, so DoDecode expects a fresh instance,
            // and the callers in this namespace create one per record. A ushort count of 0 skips
            // the loop.
            ushort DanceSkillCount = DataIn.GetUShort();
            for (int i = 0; i < DanceSkillCount; i++)
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listDanceSkill.Add(petSkill);
            }

            // The fight list follows the dance list directly; with counts 2 and 1, the reads are
            // two dance records and then one fight record.
            ushort FightSkillCount = DataIn.GetUShort();
            for (int i = 0; i < FightSkillCount; i++)
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listFightSkill.Add(petSkill);
            }
        }

        /// <summary>
        /// Builds a new list on each call, dance skills first and then fight skills, keeping their
        /// order; it holds the same objects, but adding to or removing from it does not change
        /// either source list.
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

        /// <summary>
        /// Scans the whole joined list without stopping at a match, so the last match wins: if a
        /// dance skill and a fight skill both have ID 5, the fight one is returned. Returns null
        /// when nothing matches.
        /// </summary>
        public PetSkillInfo GetSkillInfoByID(ushort skillID )
        {
            PetSkillInfo skillInfo = null;
            List<PetSkillInfo> listSkillInfo = GetAllLearnedSkillList();
            int count = listSkillInfo.Count;
            for (int i = 0; i < count; ++i)
            {
                PetSkillInfo content = listSkillInfo[i];
                // Null entries are logged and skipped; they do not end the search.
                if (content != null)
                {
                    if (content.m_nSkillID == skillID)
                    {
                        skillInfo = content;
                    }
                }
				else
				{
					Debug.LogError( "PetData GetSkillInfoByID failed.PetSkillInfo can not be null." );
				}
            }
            return skillInfo;
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public void SetPetSkill(PlayerPetSkill petSkill)
        {
            // The counters are copied, but the lists are assigned by reference, so this record and
            // petSkill then share the same list objects and a change made through either is seen
            // by both.
            m_nDanceSkillCount = petSkill.m_nDanceSkillCount;
            m_nFightSkillCount = petSkill.m_nFightSkillCount;
            m_listDanceSkill = petSkill.m_listDanceSkill;
            m_listFightSkill = petSkill.m_listFightSkill;
        }

        /// <summary>
        /// Copies identity, level, experience, quality, evolution and endurance fields;
        /// m_nPetMaxLevel, the two bool flags, the skill-reset cost and the skill lists stay as
        /// they were. The nickname comes from m_strPetName, and m_nPetUpgradeProgress comes from
        /// m_nEvolutionTimes.
        /// </summary>
        public void SetPetInfo(PlayerPet petInfo)
        {
            m_nPetID = petInfo.m_nPetID;
            m_strPetNickname = petInfo.m_strPetName;
            m_strPetOrgName = petInfo.m_strPetOrgName;
            m_nPotential = petInfo.m_nPotential;
            m_nPetAttribute = petInfo.m_nPetAttributeType;
            m_nPetTypeID = petInfo.m_nPetType;
            m_nPetLevel = petInfo.m_nLevel;
            m_nPetCurExp = petInfo.m_nPetCurExp;
            m_nPetMaxExpCurLevel = petInfo.m_nPetMaxExpCurLevel;
            m_nPetQuality = petInfo.m_nPetQlt;
            m_nPetUpgradeProgress = petInfo.m_nEvolutionTimes;
            m_nPetCurEndurance = petInfo.m_nEndurance;
            m_nPetMaxEndurance = petInfo.m_nMaxEndurance;
            m_nRecoveryTime = petInfo.m_nEnduranceRecoveryTime;
        }
    }
}
