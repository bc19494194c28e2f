/*
 * A lighter pet record without skills or flags, filled either from the network by DoDecode or from
 * a PetBaseInfo by CopyFrom; PetBaseInfo.SetPetInfo maps it back. DoDecode uses its own field
 * order, which differs from PetBaseInfo's, so the two decoders cannot read each other's data.
 */
namespace PrideLor.Client.Network.Pet
{
    public class PlayerPet
    {
        public uint     m_nPetID = 0;                                                   // 宠物ID
        public string   m_strPetName = string.Empty;                                   // 宠物昵称
        public string   m_strPetOrgName = string.Empty;                                 // 宠物原名
        public byte     m_nPotential = 0;                                               // 宠物潜能，决定属性范围,1最高
        public byte     m_nPetAttributeType = 0;                                        // 宠物种族属性         
        public ushort   m_nPetType = 0;                                                 // 宠物种类         
        public ushort   m_nLevel = 0;                                                   // 宠物等级                 
        public ushort   m_nMaxLevel = 0;                                                // 宠物能达到的最大等级，决定成长属性高低，0最高                  
        public uint     m_nPetCurExp = 0;                                               // 宠物当前等级经验
        public uint     m_nPetMaxExpCurLevel = 0;                                       // 宠物当前等级需要的经验
        public byte     m_nPetQlt = 0;                                                  // 宠物品质，0最高
        public byte     m_nEvolutionTimes = 0;                                          // 宠物进化次数，不同种类宠物，进化线路不同。所以，需要同时考虑种类和进化次数        
        public ushort  m_nEndurance = 0;                                                // 宠物疲劳值
        public float   m_nEnduranceRecoveryTime = 0f;                                   // 宠物疲劳值恢复倒计时(毫秒),大于0表示距离疲劳恢复时间
        public ushort   m_nMaxEndurance = 0;                                            // 宠物最大疲劳值

        /// <summary>
        /// Builds a new PlayerPet from the PetBaseInfo fields that map across. m_nMaxLevel and
        /// m_nMaxEndurance are not assigned and stay 0, so after CopyFrom followed by SetPetInfo,
        /// the PetBaseInfo's m_nPetMaxEndurance becomes 0. petInfo must not be null, since its
        /// fields are read directly.
        /// </summary>
        public static PlayerPet CopyFrom(PetBaseInfo petInfo)
        {
            PlayerPet player_pet = new PlayerPet();

            player_pet.m_nPetID = petInfo.m_nPetID;
            player_pet.m_strPetName = petInfo.m_strPetNickname;
            player_pet.m_strPetOrgName = petInfo.m_strPetOrgName;
            player_pet.m_nPotential = petInfo.m_nPotential;
            player_pet.m_nPetAttributeType = petInfo.m_nPetAttribute;
            player_pet.m_nPetType = petInfo.m_nPetTypeID;
            player_pet.m_nLevel = petInfo.m_nPetLevel;
            player_pet.m_nPetQlt = petInfo.m_nPetQuality;
            player_pet.m_nEvolutionTimes = petInfo.m_nPetUpgradeProgress;
            player_pet.m_nEndurance = petInfo.m_nPetCurEndurance;
            player_pet.m_nEnduranceRecoveryTime = petInfo.m_nRecoveryTime;
            player_pet.m_nPetCurExp = petInfo.m_nPetCurExp;
            player_pet.m_nPetMaxExpCurLevel = petInfo.m_nPetMaxExpCurLevel;

            return player_pet;
        }

        /// <summary>
        /// Here the type comes after the attribute, quality and evolution follow the experience,
        /// and max endurance is read last, after the recovery time; reordering these reads would
        /// misread every later field.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nPetID = DataIn.GetUInt();
            m_strPetName = DataIn.GetPerfixString();
            m_strPetOrgName = DataIn.GetPerfixString();
            m_nPotential = DataIn.GetByte();
            m_nPetAttributeType = DataIn.GetByte();
            m_nPetType = DataIn.GetUShort();
            m_nLevel = DataIn.GetUShort();
            m_nMaxLevel = DataIn.GetUShort();
            m_nPetCurExp = DataIn.GetUInt();
            m_nPetMaxExpCurLevel = DataIn.GetUInt();
            m_nPetQlt = DataIn.GetByte();
            m_nEvolutionTimes = DataIn.GetByte();
            m_nEndurance = DataIn.GetUShort();
            m_nEnduranceRecoveryTime = DataIn.GetFloat();
            m_nMaxEndurance = DataIn.GetUShort();            
        }
    }
}
