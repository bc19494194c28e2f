using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// One row of the item table. m_anType holds the item's three type levels: class (1 equip,
    /// 2 expendable), kind within the class and the slot or sub kind. The row layout is: uint type,
    /// three type bytes, then name, icon, atlas and intro strings (ushort length + UTF-8), sex byte,
    /// level ushort, matune (valid time) int, max stack ushort, cloth effect uint, cloth colour byte.
    /// </summary>
    public class CItemInfo : IStaticDataBase
    {
        public const byte Class_Equip = 1;
        public const byte Class_Expendable = 2;
        public const byte Equip_Cloth = 1;
        public const byte Equip_Badge = 2;
        public const byte Equip_WeddingRing = 3;
        public const byte Equip_Vehicle = 4;
        public const byte Equip_Transform = 5;
        public const byte Expendable_Packet = 1;
        public const byte Expendable_Box = 2;
        public const byte Expendable_Horn = 3;
        public const byte Expendable_EffectSeal = 4;
        public const byte Expendable_DynamicBox = 5;
        public const byte Expendable_Trigger = 6;
        public const byte Expendable_Transform = 7;
        public const byte Expendable_PetEgg = 8;
        public const byte Expendable_PetItem = 9;

        public uint m_nType = 0;
        public byte[] m_anType = new byte[3];
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strAtlas = string.Empty;
        public string m_strIntro = string.Empty;
        public Sex_Type m_SexNeed = Sex_Type.None;
        public ushort m_nLevel = 0;
        public int m_nMatune = 0;
        public ushort m_nMaxStackCount = 1;
        public uint m_nClothEffect = 0;
        public byte m_ClothColor = 0;
        public bool m_bIsOldEffectCloth = false;
        /// <summary>Set while the item is newly got and not yet looked at in the bag.</summary>
        public bool m_bIsNew = false;
        /// <summary>The item a trigger item needs to be used (the key of a box); 0 for none.</summary>
        public uint m_nTriggerType = 0;
        /// <summary>Items with the same tag share one cool down after use.</summary>
        public ushort m_nCoolDownTag = 0;
        /// <summary>The whole cool down of the tag, in seconds.</summary>
        public int m_nCooldownTime = 0;

        public CItemInfo()
        {
        }

        /// <summary>
        /// A copy of the table row for nType (a bare row when the table has none), for one reward
        /// of nCount items valid for nMatune.
        /// </summary>
        public CItemInfo(uint nType, int nCount, int nMatune)
        {
            CItemInfo row = StaticData.ItemDataMgr.GetByID(nType);
            if (row != null)
            {
                m_anType = (byte[])row.m_anType.Clone();
                m_strName = row.m_strName;
                m_strIcon = row.m_strIcon;
                m_strAtlas = row.m_strAtlas;
                m_strIntro = row.m_strIntro;
                m_SexNeed = row.m_SexNeed;
                m_nLevel = row.m_nLevel;
                m_nMaxStackCount = row.m_nMaxStackCount;
                m_nClothEffect = row.m_nClothEffect;
                m_ClothColor = row.m_ClothColor;
            }
            m_nType = nType;
            m_nCount = nCount;
            m_nMatune = nMatune;
        }

        public int m_nCount = 1;

        public uint m_nID
        {
            get { return m_nType; }
        }

        public uint ItemID
        {
            get { return m_nType; }
        }

        /// <summary>The cloth slot, as the older code names it.</summary>
        public int m_nItemType
        {
            get { return GetClothPos(); }
        }

        public byte m_nSex
        {
            get { return (byte)m_SexNeed; }
        }

        public uint ID
        {
            get { return m_nType; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadUInt(ref m_nType);
            for (int i = 0; i < m_anType.Length; ++i)
            {
                m_anType[i] = file.ReadByte();
            }
            m_strName = file.ReadString();
            m_strIcon = file.ReadString();
            m_strAtlas = file.ReadString();
            m_strIntro = file.ReadString();
            m_SexNeed = (Sex_Type)file.ReadByte();
            file.ReadUShort(ref m_nLevel);
            file.ReadInt(ref m_nMatune);
            file.ReadUShort(ref m_nMaxStackCount);
            file.ReadUInt(ref m_nClothEffect);
            file.ReadByte(ref m_ClothColor);
            return !file.IsFailed;
        }

        public bool IsEquip()
        {
            return m_anType[0] == Class_Equip;
        }

        public bool IsExpendable()
        {
            return m_anType[0] == Class_Expendable;
        }

        public bool IsCloth()
        {
            return IsEquip() && m_anType[1] == Equip_Cloth;
        }

        public bool IsBadge()
        {
            return IsEquip() && m_anType[1] == Equip_Badge;
        }

        public bool IsWeddingRing()
        {
            return IsEquip() && m_anType[1] == Equip_WeddingRing;
        }

        public bool IsVehicle()
        {
            return IsEquip() && m_anType[1] == Equip_Vehicle;
        }

        /// <summary>
        /// The cloth slot (an ItemCloth_Type value) for clothes; ItemCloth_Type_None (-1) for
        /// anything else.
        /// </summary>
        public int GetClothPos()
        {
            return IsCloth() ? m_anType[2] : (int)ItemCloth_Type.ItemCloth_Type_None;
        }

        public bool IsExpandable()
        {
            return IsExpendable();
        }

        public bool IsEffectSealExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_EffectSeal;
        }

        public bool IsItemCapsule_Type_Cap()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Cap);
        }

        public bool IsItemCloth_Type_Hair()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Hair);
        }

        public bool IsItemCloth_Type_Face()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Face);
        }

        public bool IsItemCloth_Type_Body()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Body);
        }

        public bool IsItemCloth_Type_Gloves()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Gloves);
        }

        public bool IsItemCloth_Type_Leg()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Leg);
        }

        public bool IsItemCloth_Type_Feet()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Feet);
        }

        public bool IsItemCloth_Type_Socks()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Socks);
        }

        public bool IsItemCloth_Type_Hip()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Hip);
        }

        public bool IsItemCloth_Type_Wing()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Wing);
        }

        public bool IsItemCloth_Type_LeftHand()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_LeftHand);
        }

        public bool IsItemCloth_Type_RightHand()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_RightHand);
        }

        public bool IsItemCloth_Type_Wrist()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Wrist);
        }

        public bool IsItemCloth_Type_Shoulders()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Shoulders);
        }

        public bool IsItemCloth_Type_Skin()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Skin);
        }

        public bool IsItemCloth_Type_Tattoo()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_TattooArm) || IsClothPos(ItemCloth_Type.ItemCloth_Type_TattooBody)
                || IsClothPos(ItemCloth_Type.ItemCloth_Type_TattooLeg);
        }

        public bool IsItemCloth_Type_Facial_Content()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Facial_Content);
        }

        public bool IsItemCloth_Type_Suit()
        {
            return IsClothPos(ItemCloth_Type.ItemCloth_Type_Suit);
        }

        public bool IsPacketExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_Packet;
        }

        public bool IsBoxExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_Box;
        }

        public bool IsDynamicBoxExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_DynamicBox;
        }

        public bool IsTriggerExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_Trigger;
        }

        public bool IsTransformExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_Transform;
        }

        public bool IsPetEggExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_PetEgg;
        }

        public bool IsPetItemExpandable()
        {
            return IsExpendable() && m_anType[1] == Expendable_PetItem;
        }

        /// <summary>
        /// The body slots this cloth covers besides its own, taken off when it is put on: a suit
        /// covers the body and the legs.
        /// </summary>
        public List<ItemCloth_Type> ExcludeItems
        {
            get
            {
                List<ItemCloth_Type> list = new List<ItemCloth_Type>();
                if (IsItemCloth_Type_Suit())
                {
                    list.Add(ItemCloth_Type.ItemCloth_Type_Body);
                    list.Add(ItemCloth_Type.ItemCloth_Type_Leg);
                }
                return list;
            }
        }

        private bool IsClothPos(ItemCloth_Type type)
        {
            return IsCloth() && m_anType[2] == (int)type;
        }
    }
}
