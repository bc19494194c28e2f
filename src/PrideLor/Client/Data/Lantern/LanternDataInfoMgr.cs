/*
 * Loads two lantern tables from one binary stream and answers lookups on them. NPC records go into
 * a flat list that is searched by id. Fashion bonus records are passed to the base _Load along
 * with OnLoadFashionBonusData. That callback groups them by dance mode into lists sorted by
 * addition level. GetAdditionValue then picks one record's addition list by comparing a fashion
 * value with each record's range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Lantern
{
    public class LanternNpcData : IStaticDataBase, IXQFileLoadable
    {
        public byte m_NpcID;
        public string m_NpcName = string.Empty;
        public byte m_NpcSex;
        public uint m_NpcSkin;
        public uint m_Hair;
        public uint m_Face;
        public uint m_Body;
        public uint m_Gloves;
        public uint m_Leg;
        public uint m_Cap;
        public uint m_Facial;
        public uint m_Shoulders;
        public uint m_Wing;
        public uint m_LeftHand;
        public uint m_RightHand;
        public uint m_Wrist;
        public uint m_Hip;
        public uint m_Socks;
        public uint m_Feet;
        public uint m_TwoHandTatto;
        public uint m_TwoLegTatto;
        public uint m_BodyTatto;
        public uint m_Trans;

        /// <summary>
        /// Widens the byte NPC id to uint, so ids only span 0 to 255.
        /// </summary>
        public uint ID
        {
            get
            {
                return m_NpcID;
            }
        }
        /// <summary>
        /// The reads follow the stream layout: a byte id, a length-prefixed name, a sex byte, then
        /// nineteen appearance uints ending with m_Trans.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            file.ReadByte(ref m_NpcID);
            UInt16 strlen = 0;
            file.ReadUShort(ref strlen);
            file.ReadString(ref m_NpcName, strlen);
            file.ReadByte(ref m_NpcSex);
            file.ReadUInt(ref m_NpcSkin);
            file.ReadUInt(ref m_Hair);
            file.ReadUInt(ref m_Face);
            file.ReadUInt(ref m_Body);
            file.ReadUInt(ref m_Gloves);
            file.ReadUInt(ref m_Leg);
            file.ReadUInt(ref m_Cap);
            file.ReadUInt(ref m_Facial);
            file.ReadUInt(ref m_Shoulders);
            file.ReadUInt(ref m_Wing);
            file.ReadUInt(ref m_LeftHand);
            file.ReadUInt(ref m_RightHand);
            file.ReadUInt(ref m_Wrist);
            file.ReadUInt(ref m_Hip);
            file.ReadUInt(ref m_Socks);
            file.ReadUInt(ref m_Feet);
            file.ReadUInt(ref m_TwoHandTatto);
            file.ReadUInt(ref m_TwoLegTatto);
            file.ReadUInt(ref m_BodyTatto);
            file.ReadUInt(ref m_Trans);
            return true;
        }
    }
    public class FashionBonusData : IStaticDataBase, IXQFileLoadable
    {
        public byte m_AdditionID;
        public byte m_DanceMode;
        public uint m_MinFashion;
        public uint m_MaxFashion;
        public byte m_AdditionLevel;
        /// <summary>
        /// This list is created with the object and only appended to, so a second Load on the same
        /// instance adds to the earlier entries.
        /// </summary>
        public List<uint> m_AdditionList = new List<uint>();

        public uint ID
        {
            get
            {
                return m_AdditionID;
            }
        }
        public bool Load(XQFileStream file)
        {
            file.ReadByte(ref m_AdditionID);
            file.ReadByte(ref m_DanceMode);
            file.ReadUInt(ref m_MinFashion);
            file.ReadUInt(ref m_MaxFashion);
            // A ushort count prefixes the addition ids, and m_AdditionLevel comes after them as
            // the record's last field.
            ushort len = file.ReadUShort();
            uint additionID = 0;
            for (int i = 0; i < len; i++)
            {
                additionID = file.ReadUInt();
                m_AdditionList.Add(additionID);
            }

            file.ReadByte(ref m_AdditionLevel);
            return true;
        }
    }
    public class LanternDataInfoMgr : StaticDataMgrBase
    {
        #region 数据列表
        private List<LanternNpcData> m_NpcList = new List<LanternNpcData>();
        private Dictionary<byte, List<FashionBonusData>> m_DicAdditionValueList = new Dictionary<byte, List<FashionBonusData>>();
        #endregion

        #region 数据加载
        public bool LoadLanternDataInfo(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                // The NPC table is read before the bonus table because that is the order they sit
                // in the stream.
                this._Load<LanternNpcData>(file, m_NpcList);
                // The list passed here is not kept by this class, so GetAdditionValue reads only
                // the records in m_DicAdditionValueList.
                this._Load<FashionBonusData>(file, new List<FashionBonusData>(), OnLoadFashionBonusData);
                //属性加成
                file.Close();
                return true;
            }
            return false;
        }
        #endregion

        #region 数据操作
        /// <summary>
        /// Does a linear scan and returns the first record with a matching id, or null if none
        /// matches; null entries are logged and skipped.
        /// </summary>
        public LanternNpcData GetLanternNpcInfoByID(byte id)
        {
            LanternNpcData npcData = null;
            for (int i = 0, count = m_NpcList.Count; i < count; i++)
            {
                LanternNpcData data = m_NpcList[i];
                if (null != data)
                {
                    if (data.m_NpcID == id)
                    {
                        npcData = data;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("LanternDataInfoMgr GetLanternNpcInfoByID failed.LanternNpcData can not be null.");
                }
            }
            return npcData;
        }

        /// <summary>
        /// Creates the dance mode's list on first sight and re-sorts it after each add so levels
        /// stay ascending; adding levels 3, 1, 2 leaves 1, 2, 3.
        /// </summary>
        private void OnLoadFashionBonusData(FashionBonusData data, ushort index)
        {
            List<FashionBonusData> bonusList = null;
            if (!m_DicAdditionValueList.ContainsKey(data.m_DanceMode))
            {
                m_DicAdditionValueList[data.m_DanceMode] = new List<FashionBonusData>();
            }
            bonusList = m_DicAdditionValueList[data.m_DanceMode];
            bonusList.Add(data);
            bonusList.Sort(delegate(FashionBonusData a, FashionBonusData b)
            {
                return a.m_AdditionLevel.CompareTo(b.m_AdditionLevel);
            });
        }

        /// <summary>
        /// Returns null when fashionValue is 0 or the mode has no list. Otherwise it walks the list
        /// in level order and stops at the first range [Min, Max) that holds the value. Each record
        /// whose Max is at or below the value is kept as a fallback. With [0,100) and [100,200),
        /// 150 returns the second record's list; 250 matches neither and also returns the second
        /// record's list, as the last fallback.
        /// </summary>
        public List<uint> GetAdditionValue(uint fashionValue, byte additionMode)
        {
            List<uint> additionList = null;
            if (0 != fashionValue && m_DicAdditionValueList.ContainsKey(additionMode))
            {
                List<FashionBonusData> list = m_DicAdditionValueList[additionMode];
                FashionBonusData bonusData = null;
                for (int i = 0; i < list.Count; i++)
                {
                    bonusData = list[i];
                    // Lists are keyed by dance mode, so every record in the chosen list passes
                    // this check.
                    if (additionMode == bonusData.m_DanceMode)
                    {
                        if (fashionValue < bonusData.m_MaxFashion && fashionValue >= bonusData.m_MinFashion)
                        {
                            // This is the record's own list, not a copy, so a caller that changes
                            // it changes the loaded data.
                            additionList = bonusData.m_AdditionList;
                            break;
                        }
                        else
                        {
                            if (fashionValue >= bonusData.m_MaxFashion)
                            {
                                additionList = list[i].m_AdditionList;
                                continue;
                            }
                        }
                    }
                }
            }
            return additionList;
        }
        #endregion
    }
}
