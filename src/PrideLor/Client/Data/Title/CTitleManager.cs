/*
 * Reads the title table: count-prefixed CTitleInfo records, each holding two nested IconStruct
 * entries, stored in a dictionary keyed by ID. Load clears the table, reads every record, then
 * closes the stream. Callers then get titles as a fresh list or look them up by ID. Unlike
 * StaticDataMgrBase, a record with ID 0 is kept, and duplicate IDs keep the first record without
 * logging.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Title
{
    #region Class
    public class IconStruct
    {
        public int m_nFlag;
        public string m_strName;

        public IconStruct()
        {

        }

        public bool Load(ref XQFileStream file)
        {
            m_nFlag = file.ReadInt();
            m_strName = file.ReadString();
            return true;
        }

        public TitleResFrom GetFlagType
        {
            get
            {
                // Only a flag of exactly 1 means atlas; 0, 2 or any other value maps to the
                // particle source.
                return m_nFlag == 1 ? TitleResFrom.FromAtlas : TitleResFrom.FormParticle;
            }
        }
    }                                            

    public class CTitleInfo
    {
        public uint m_nId;
        public string m_strName = "";
        public short m_nRare;
        public string m_strContent = "";
        public IconStruct m_UIIconName;
        public IconStruct m_RoomIconName;
        public short m_TitleEffectWidth;

        public CTitleInfo()
        {

        }

        /// <summary>
        /// The read order (ID, name, rarity, content, UI icon, room icon, effect width) must match
        /// the file, since fields carry no tags.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            m_nId = file.ReadUInt();
            m_strName = file.ReadString();
            m_nRare = file.ReadShort();
            m_strContent = file.ReadString();
            // Each "#n" marker in the content text becomes a real line break.
            m_strContent = m_strContent.Replace("#n", "\n");
            m_UIIconName = new IconStruct();
            m_UIIconName.Load(ref file);
            m_RoomIconName = new IconStruct();
            m_RoomIconName.Load(ref file);
            m_TitleEffectWidth = file.ReadShort();
            return true;
        }

        /// <summary>
        /// Load never sets HasGet, so it stays 0 until a caller assigns it.
        /// </summary>
        public int HasGet
        {
            set;
            get;
        }
    }
    #endregion

    public class CTitleManager
    {
        // 称号表
        private Dictionary<uint, CTitleInfo> s_TitleInfoDic = new Dictionary<uint, CTitleInfo>();

        public CTitleManager()
        {
            
        }

        // 读取表
        public bool Load(XQFileStream file)
        {
            // The table is cleared even when the stream is null or closed; in that case Load
            // returns false and leaves the table empty.
            DestroyModel();                 
            if (null != file && file.IsOpen())
            {
                ushort Num = 0;
                file.ReadUShort(ref Num);
                for (ushort i = 0; i < Num; ++i)
                {
                    CTitleInfo titleInfo = new CTitleInfo();
                    titleInfo.Load(ref file);
                    // A repeated ID is skipped silently, and the first record stays.
                    if (!s_TitleInfoDic.ContainsKey(titleInfo.m_nId))
                        s_TitleInfoDic.Add(titleInfo.m_nId, titleInfo);
                }                
                // The stream is closed here, so nothing further can be read from it afterwards.
                file.Close();
                return true;
            }

            return false;
        }

        // 获取称号列表
        public List<CTitleInfo> TitleInfoList()
        {
            // A new list is built on each call, in dictionary enumeration order. Changing the list
            // does not change the table, but the CTitleInfo objects are shared.
            List<CTitleInfo> titleList = new List<CTitleInfo>();
            foreach (KeyValuePair<uint, CTitleInfo> title in s_TitleInfoDic)
            {
                titleList.Add(title.Value);
            }

            return titleList;
        }

        public CTitleInfo GetTitleInfoByID(uint id)
        {
            // Returns null for an unknown ID.
            if (null != s_TitleInfoDic && s_TitleInfoDic.ContainsKey(id))
                return s_TitleInfoDic[id];

            return null;
        }

        // 清除
        private void DestroyModel()
        {
            s_TitleInfoDic.Clear();
        }
    }
}
