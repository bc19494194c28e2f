/*
 * A plain holder for the data shown on a player's card. It has no methods, and whatever fills it
 * sets its fields directly.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.Friend
{
    public class PlayerCardInfo
    {
        public UInt32 m_nRoleID;
        public string m_strName;
        public byte m_nSex;
        public byte m_bSkin;
        public UInt16 m_nLev;
        public UInt32 m_nExp;
        public string m_strBirthDay;
        public byte m_nConstellation;
        public string m_strSign;
        public UInt32 m_nRenQi;
        public UInt16 m_nTitle;
        public UInt32 m_nSocial;
        public byte m_bVip;
        public byte m_nVipLev;
        public UInt32 m_nIntegral;
        public UInt32 m_nMoney;
        /// <summary>
        /// Signed, unlike most ids here, so it can hold negative values.
        /// </summary>
        public Int32 m_nLineId;
        public string m_strLineName;
        public UInt16 m_nRoomId;
        public byte m_nState;
        public UInt32 m_nDanceGroupId;    // 舞团id
        public string m_strDanceGroup;   // 舞团名字
        public UInt32 m_nCoupleRoleId;    // 情侣id
        public string m_strCoupleRoleName;// 情侣名
        public UInt32 m_nCoupleDate;
        public UInt32 m_nWeddingDate;     // 结婚日期
        public UInt32 m_nSmallRoleId;
        /// <summary>
        /// The raw item and gene data are kept as read buffers, as in DivorcePlayer, for whoever
        /// reads them to decode.
        /// </summary>
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        /// <summary>
        /// The pet and pet-skill references start null, and m_bHasPet is a separate flag, so check
        /// both before use.
        /// </summary>
        public bool m_bHasPet;
        public PlayerPet m_PlayerPet;
        public PlayerPetSkill m_PlayerPetSkill;

        /// <summary>
        /// These list fields start empty rather than null, unlike the other reference fields.
        /// </summary>
        public List<UInt32> m_ListAch = new List<UInt32>();
        public List<UInt32> m_ListEquip = new List<UInt32>();

        public uint m_nMedalScore;
        public uint m_nCollect;
        public uint m_nBrilliant;
        public UInt32 m_FashionValue;
        public List<UInt32> m_ListDesire = new List<uint>();
        public List<MedalInfoCardKeys> m_listActiveMedals = new List<MedalInfoCardKeys>();
        public List<MedalInfoCardKeys> m_listShowMedals = new List<MedalInfoCardKeys>();
    }
}
