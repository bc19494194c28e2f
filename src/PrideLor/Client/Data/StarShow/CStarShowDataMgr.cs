/*
 * Loads the star-show static tables from one stream and answers lookups on them: levels, level-up
 * rules, greetings, announcements, outfits, gifts, favor, refresh prices and quick-finish prices.
 * Load reads ten tables back to back through the inherited _Load helper. Callbacks fill the
 * derived lists and the level range as records come in, and the two price lists are sorted by ID
 * afterwards. Every Get method null-checks its table, so calls made before Load return null or 0.
 * GetGreedIdBySendPresent chains the private gift and favor lookups to turn a set of gifts into a
 * greeting id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    /// <summary>
    ///     明星梦工坊
    /// </summary>
    public class CStarShowDataMgr : StaticDataMgrBase
    {
        #region Member

        /// <summary>
        /// Highest level seen in the level table. Load resets it to 0 and OnActionLevelInfo raises
        /// it.
        /// </summary>
        private byte m_nMaxLevel;
        /// <summary>
        /// Lowest level seen, starting at 255, the byte maximum, so the first level record lowers
        /// it. If no level records arrive it stays 255 while MaxLevel stays 0, so MinLevel greater
        /// than MaxLevel marks an empty table.
        /// </summary>
        private byte m_nMinLevel = 255;
        private Dictionary<uint, CStarShowAgentClothInfo> m_AgentClothInfoDic;
        /// <summary>
        /// 打招呼数据表
        /// </summary>
        private Dictionary<uint, CStarShowGreetInfo> m_GreetInfoDic;
        private Dictionary<uint, CStarShowLevelInfo> m_LevelInfoDic; //等级表
        private Dictionary<uint, CStarShowLevelUpInfo> m_LevelUpInfoDic; //升级行为及奖励表.
        private Dictionary<uint, CStarShowGiftInfo> m_GiftInfoDic;
        private Dictionary<uint, CStarShowFavorInfo> m_FavorInfoDic;
        private Dictionary<uint, CStarShowAnnounceInfo> m_AnnounceInfoDic;
        /// <summary>
        /// Sorted ascending by ID after Load; GetRefreshPriceByCount depends on that order.
        /// </summary>
        private List<CStarShowRefreshInfo> m_RefreshInfoList;
        private List<CStarShowAgentActionInfo> m_AgentActionInfoList;
        /// <summary>
        /// Sorted ascending by ID after Load, so GetQuickFinishByDuration can take the first entry
        /// that fits.
        /// </summary>
        private List<CStarShowQuickFinishInfo> m_QuickFinishInfoList;
        private List<uint> m_AllGiftType;
        /// <summary>
        /// Holds action names from both the greet table and the agent action table, with duplicates
        /// kept.
        /// </summary>
        private List<string> m_AllAgentAniList;
        /// <summary>
        /// Holds action names from the agent action table only.
        /// </summary>
        private List<string> m_AgentActionList;
        #region Properti

        public byte MaxLevel
        {
            get { return m_nMaxLevel; }
        }

        public byte MinLevel
        {
            get { return m_nMinLevel; }
        }

        /// <summary>
        /// Returns the live list, so a caller that edits it changes the loaded data until the next
        /// Load replaces it.
        /// </summary>
        public List<string> AllAgentAniList
        {
            get { return m_AllAgentAniList; }
        }

        public List<string> AgentActionList
        {
            get { return m_AgentActionList; }
        }

        #endregion

        #endregion

        #region Interfae

        /// <summary>
        /// 加载表
        /// </summary>
        public bool Load(XQFileStream file)
        {
            // A null or closed stream returns false before any field is reset, so data from an
            // earlier Load stays in place.
            if (null != file && file.IsOpen())
            {
                // Resets the level range and recreates the derived lists before the tables that
                // feed them are read. A second Load then starts fresh, and the callbacks find
                // non-null lists.
                m_nMaxLevel = 0;
                m_nMinLevel = 255;
                m_AllAgentAniList = new List<string>();
                m_AgentActionList = new List<string>();
                m_AllGiftType = new List<uint>();
                m_AgentClothInfoDic = new Dictionary<uint, CStarShowAgentClothInfo>();
                // The tables are read one after another from the same stream, so this call order
                // must match the table order in the file. Moving a call would make every later
                // table read the wrong bytes.
                this._Load(file, m_AgentClothInfoDic);
                m_GreetInfoDic = new Dictionary<uint, CStarShowGreetInfo>();
                // The greet callback adds each greeting's Action to the combined animation list
                // only, not to AgentActionList.
                this._Load(file, m_GreetInfoDic, OnActionGreetInfo);
                m_AgentActionInfoList = new List<CStarShowAgentActionInfo>();
                this._Load(file, m_AgentActionInfoList, OnActionActionInfo);
                m_LevelInfoDic = new Dictionary<uint, CStarShowLevelInfo>();
                this._Load(file, m_LevelInfoDic, OnActionLevelInfo);
                m_LevelUpInfoDic = new Dictionary<uint, CStarShowLevelUpInfo>();
                this._Load(file, m_LevelUpInfoDic);
                m_GiftInfoDic = new Dictionary<uint, CStarShowGiftInfo>();
                this._Load(file, m_GiftInfoDic, OnActionGiftInfo);
                m_FavorInfoDic = new Dictionary<uint, CStarShowFavorInfo>();
                this._Load(file, m_FavorInfoDic);
                m_AnnounceInfoDic = new Dictionary<uint, CStarShowAnnounceInfo>();
                this._Load(file, m_AnnounceInfoDic);
                m_RefreshInfoList = new List<CStarShowRefreshInfo>();
                this._Load(file, m_RefreshInfoList);
                // Sorting right after each list is filled matters because both price lookups scan
                // upward from the smallest ID.
                SortRefreshList();
                m_QuickFinishInfoList = new List<CStarShowQuickFinishInfo>();
                this._Load(file, m_QuickFinishInfoList);
                SortQuickFinishList();
                return true;
            }
            return false;
        }
        void OnActionActionInfo(CStarShowAgentActionInfo info, ushort count)
        {
            if (null != info)
            {
                if (null != m_AllAgentAniList)
                {
                    m_AllAgentAniList.Add(info.ActionName);
                }
                if (null != m_AgentActionList)
                {
                    m_AgentActionList.Add(info.ActionName);
                }
                
            }
        }
        void OnActionGreetInfo(CStarShowGreetInfo info, ushort count)
        {
            if (null != info)
            {
                if (null != m_AllAgentAniList)
                {
                    m_AllAgentAniList.Add(info.Action);
                }
                
            }
        }
        /// <summary>
        /// 获取等级表根据等级
        /// </summary>
        public CStarShowLevelInfo GetLevelInfoByLevel(byte level)
        {
            CStarShowLevelInfo result = null;
            // The byte level widens to the uint key. A missing level and an unloaded table both
            // give null.
            if (null!=m_LevelInfoDic&&m_LevelInfoDic.ContainsKey(level))
            {
                result = m_LevelInfoDic[level];
            }
            return result;
        }

        public CStarShowLevelUpInfo GetLevelUpInfoByLevel(byte level)
        {
            CStarShowLevelUpInfo result = null;
            if (null!=m_LevelUpInfoDic&&m_LevelUpInfoDic.ContainsKey(level))
            {
                result = m_LevelUpInfoDic[level];
            }
            return result;
        }
        public CStarShowAnnounceInfo GetAnnounceInfoById(ushort id)
        {
            CStarShowAnnounceInfo result = null;
            if (null!=m_AnnounceInfoDic&& m_AnnounceInfoDic.ContainsKey(id))
            {
                result = m_AnnounceInfoDic[id];
            }
            return result;
        }
        public CStarShowGreetInfo GetGreetInfoById(byte id)
        {
            return null != m_GreetInfoDic && m_GreetInfoDic.ContainsKey(id) ? m_GreetInfoDic[id] : null;
        }
        public string GetAnnouceTitleById(ushort id)
        {
            string result = null;
            var info=GetAnnounceInfoById(id);
            if (null!=info)
            {
                result = info.Title;
            }
            return result;
        }
        /// <summary>
        /// 获取所有礼物的ID
        /// </summary>
        public uint[] GetAllGift()
        {
            // Returns a new array, so changing it does not touch m_AllGiftType. The result is null
            // only before the first Load.
            return null != m_AllGiftType ? m_AllGiftType.ToArray() : null;
        }
        /// <summary>
        /// 根据明星id 获取明星的整套装扮
        /// </summary>
        public Dictionary<ItemCloth_Type, uint> GetAgentClothDicById(uint id)
        {
            if (null != m_AgentClothInfoDic && m_AgentClothInfoDic.ContainsKey(id))
            {
                CStarShowAgentClothInfo clothInfo = m_AgentClothInfoDic[id];
                if (null!=clothInfo)
                {
                    // Returns the record's own dictionary, not a copy, so editing it alters the
                    // loaded outfit.
                    return clothInfo.ClothDic;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据明星id 获取明星的需要装扮的部位
        /// </summary>
        public List<ItemCloth_Type> GetAgentPartListById(uint id)
        {
            var clothDic = GetAgentClothDicById(id);
            if (null != clothDic)
            {
                ICollection<ItemCloth_Type> keyCollection = clothDic.Keys;
                if (null!= keyCollection)
                {
                    // Copies the keys into a new list that the caller may change freely.
                    return new List<ItemCloth_Type>(keyCollection);
                }
            }
           
               return null;
        }
        /// <summary>
        /// /根据明星ID和部位分类型获取装扮
        /// </summary>
        public uint GetAgentClothPart(uint id, ItemCloth_Type type)
        {
            var clothDic = GetAgentClothDicById(id);
            if (null != clothDic && clothDic.ContainsKey(type))
            {
                return clothDic[type];
            }
            // 0 covers both an unknown agent and a part the outfit does not include.
            return 0;
        }
        /// <summary>
        /// 获取造型等级倍率
        /// </summary>
        public int GetRareRateByLevel(byte rareRateLevel)
        {
            var info=GetLevelInfoByLevel(rareRateLevel);
            if (info!=null)
            {
                return info.RareRate;
            }
            return 0;
        }

        public int GetQuickFinishByDuration(uint duration)
        {
            int result = 0;
            // Rounds seconds up to whole minutes: 61 seconds gives (61+59)/60 = 2, and 60 gives 1.
            // A duration of 0 gives 0, which skips the search and returns 0.
            int min = (int) (duration + 59)/60;
            if (min>0&&null!=m_QuickFinishInfoList&&m_QuickFinishInfoList.Count>0)
            {
                var info = m_QuickFinishInfoList[0];
                for (int i = 0; i < m_QuickFinishInfoList.Count; i++)
                {
                    info = m_QuickFinishInfoList[i];
                    if (null!=info)
                    {
                        // With the list ascending, the first entry whose ID is at least the minute
                        // count wins. For IDs 5, 30 and 60, 2 minutes picks the 5 entry and 31
                        // minutes picks the 60 entry. 61 minutes matches nothing, so the result
                        // stays 0.
                        if (min<=info.ID)
                        {
                            result=info.Price;
                            break;
                        }
                        
                    }
                }
                
            }
            return result;
        }
        /// <summary>
        /// 根据打工次数获取价格
        /// </summary>
        public int GetRefreshPriceByCount(ushort count)
        {
            int result = 0;
            if (null!=m_RefreshInfoList)
            {

                CStarShowRefreshInfo rInfo = null;
                for (int i = 0; i < m_RefreshInfoList.Count; i++)
                {
                    rInfo = m_RefreshInfoList[i];
                    if (null!=rInfo)
                    {
                        // Each visited entry overwrites the price, and the loop stops at the first
                        // entry whose ID exceeds count. With entries (1,10), (3,20), (5,50): count
                        // 0 gives 10, count 2 gives 20 and count 3 gives 50. Count 9 runs off the
                        // end and keeps the last price, 50. An empty list gives 0.
                        result = rInfo.Price;
                        if (count<rInfo.ID)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 根据礼物获取问候的配置ID
        /// </summary>
        public byte GetGreedIdBySendPresent(List<uint> itemList)
        {
            if (null!=itemList)
            {
                // Takes the highest FavorLevel among the given gifts, skipping item ids that have
                // no gift record. With favor levels 1 and 3, favor row 3 is used. An empty list,
                // or gifts all at level 0, looks up favor row 0.
                byte favorLevel = 0;
                CStarShowGiftInfo info = null;
                for (int i = 0; i < itemList.Count; i++)
                {
                    info = GetGiftInfoById(itemList[i]);
                    if (null != info)
                    {
                        if (info.FavorLevel>favorLevel)
                        {
                            favorLevel = info.FavorLevel;
                        }
                    }
                    
                }
                CStarShowFavorInfo favorInfo = GetFavorInfoById(favorLevel);
                if (null!=favorInfo)
                {
                    // A null itemList, or no favor row for that level, gives 0.
                    return favorInfo.GreedId;
                }
            }
            return 0;
        }

        private CStarShowGiftInfo GetGiftInfoById(uint itemId)
        {
            return null != m_GiftInfoDic && m_GiftInfoDic.ContainsKey(itemId) ? m_GiftInfoDic[itemId] : null;
        }

        private CStarShowFavorInfo GetFavorInfoById(uint itemId)
        {
            return null != m_FavorInfoDic && m_FavorInfoDic.ContainsKey(itemId) ? m_FavorInfoDic[itemId] : null;
        }

        #endregion

        #region Action

        void OnActionLevelInfo(CStarShowLevelInfo info, ushort index)
        {
            if (null != info)
            {

                byte level = info.Level;
                // Keeps a running maximum and minimum over every level record, so the result does
                // not depend on record order.
                m_nMaxLevel = level > m_nMaxLevel ? level : m_nMaxLevel;
                m_nMinLevel = level < m_nMinLevel ? level : m_nMinLevel;
            }
        }

        void OnActionGiftInfo(CStarShowGiftInfo info, ushort index)
        {
            // Records each gift ID in load order for GetAllGift.
            if (null!=m_AllGiftType&&null!=info)
            {
                m_AllGiftType.Add(info.ID);
            }
        }

        void SortQuickFinishList()
        {
            if (null != m_QuickFinishInfoList)
            {
                m_QuickFinishInfoList.Sort(SortQuickFinishByDuration);
            }
        }
        /// <summary>
        /// Null entries sort ahead of real ones: a null y makes x the larger. Other entries are
        /// ordered by ID. GetQuickFinishByDuration skips the nulls.
        /// </summary>
        int SortQuickFinishByDuration(CStarShowQuickFinishInfo x, CStarShowQuickFinishInfo y)
        {
            if (null == y)
            {
                return 1;
            }
            if (null == x)
            {
                return -1;
            }
            return x.ID.CompareTo(y.ID);
        }
        void SortRefreshList()
        {
            if (null != m_RefreshInfoList)
            {
                m_RefreshInfoList.Sort(SortRefreshByDuration);
            }
        }
        /// <summary>
        /// Here null entries sort after real ones, the reverse of the quick-finish comparer.
        /// GetRefreshPriceByCount skips nulls, so only the ID order of real entries matters.
        /// </summary>
        int SortRefreshByDuration(CStarShowRefreshInfo x, CStarShowRefreshInfo y)
        {
            if (null == x)
            {
                return 1;
            }
            if (null == y)
            {
                return -1;
            }
            return x.ID.CompareTo(y.ID);
        }
        #endregion
    }
}
