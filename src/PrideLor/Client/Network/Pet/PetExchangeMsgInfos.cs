/*
 * Describes a pet offered for exchange together with the items it costs, filled from an incoming
 * buffer. doEncode takes a NetReadBuffer and only reads from it: the base fields first, then three
 * ushort-prefixed lists of dance skills, fight skills and RewardItemElem exchange items, each
 * element decoded by its own type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class PetExchangeMsgInfos
    {
        //----START------宠物基础信息--
        public uint m_nPetID = 0;                                           
        public ushort m_nTypeID = 0;
        public string m_strName = string.Empty;                                
        public byte   m_nAttributeType = 0; //种族属性
        public ushort m_nLevel = 0;
        public byte   m_nQualityType = 0;//品质
        public byte   m_nEvolutionTimes = 0;
        public byte m_nPotential = 0;   // 宠物潜能，决定属性范围,1最高
        //----END------宠物基础信息--

        //----START------宠物技能信息--
        public List<PetSkillInfo> m_listDanceSkill = new List<PetSkillInfo>();      //舞术技能列表
        public List<PetSkillInfo> m_listFightSkill = new List<PetSkillInfo>();      //战斗技能列表
        //----END------宠物技能信息--

        //----START------兑换条件依赖信息--
        public List<RewardItemElem> m_listExchangeItems = new List<RewardItemElem>();                    //兑换条件
        //----END------兑换条件依赖信息--


        public void doEncode(NetReadBuffer DataIn)
        {
            // These base fields use a shorter layout than PetBaseInfo, with one name string and no
            // experience or endurance, so the two decoders cannot read each other's data.
            m_nPetID = DataIn.GetUInt();
            m_nTypeID = DataIn.GetUShort();
            m_strName = DataIn.GetPerfixString();
            m_nAttributeType = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nQualityType = DataIn.GetByte();
            m_nEvolutionTimes = DataIn.GetByte();
            m_nPotential = DataIn.GetByte();

            ushort skillDanceCount = DataIn.GetUShort();
            for (int i = 0; i < skillDanceCount; i++ )
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listDanceSkill.Add(petSkill);
            }

            ushort skillFightCount = DataIn.GetUShort();
            for (int i = 0; i < skillFightCount; i++)
            {
                PetSkillInfo petSkill = new PetSkillInfo();

                petSkill.DoDecode(DataIn);

                m_listFightSkill.Add(petSkill);
            }

            // All three lists are appended to without clearing, so each instance should be filled
            // once; a count of 0 leaves the exchange list empty.
            ushort exchangeItemCount = DataIn.GetUShort();
            for (int i = 0; i < exchangeItemCount; i++)
            {
                RewardItemElem petItem = new RewardItemElem();

                petItem.doDecode(DataIn);

                m_listExchangeItems.Add(petItem);
            }
        }
    }
}
