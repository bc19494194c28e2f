using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    /// <summary>
    /// Look-ups over the studio tables that LoadStudioInfo fills. The tables keep the record's own
    /// ID type as key (byte for themes, uint for the others).
    /// </summary>
    public partial class CStudioInfoManager
    {
        public CStudioBGInfo GetStudioBGByID(uint id)
        {
            return s_StudioBgInfo[id] as CStudioBGInfo;
        }

        public CStudioThemeInfo GetThemeInfoByID(byte id)
        {
            return s_StudioThemeInfo[id] as CStudioThemeInfo;
        }

        public CStudioGroupActionInfo GetGroupActionInfoByID(uint id)
        {
            return GetStudioActionGroupByID(id);
        }

        public CStudioGroupActionInfo GetStudioActionGroupByID(uint id)
        {
            return s_StudioGroupActionInfo[id] as CStudioGroupActionInfo;
        }

        /// <summary>
        /// The backdrops of a theme, in the order of their theme-backdrop IDs.
        /// </summary>
        public List<CStudioBGInfo> GetThemeListBGInfo(StudioType type)
        {
            List<CStudioBGInfo> list = new List<CStudioBGInfo>();
            foreach (CStudioThemeBGInfo themeBg in SortedValues<CStudioThemeBGInfo>(s_StudioThemeBgInfo))
            {
                if (themeBg.m_bThemeID == (byte)type)
                {
                    CStudioBGInfo info = GetStudioBGByID(themeBg.m_nBGID);
                    if (info != null)
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The group actions of a theme, in the order of their theme-action IDs.
        /// </summary>
        public List<CStudioGroupActionInfo> GetThemeGroupActionList(StudioType type)
        {
            List<CStudioGroupActionInfo> list = new List<CStudioGroupActionInfo>();
            foreach (CStuidoThemeGroupInfo themeGroup in SortedValues<CStuidoThemeGroupInfo>(s_StudioThemeGroupActionInfo))
            {
                if (themeGroup.m_ThemeID == (byte)type)
                {
                    CStudioGroupActionInfo info = GetStudioActionGroupByID(themeGroup.m_GroupActionID);
                    if (info != null)
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The animation names of the single actions, in ID order; the loaders put the boy or girl
        /// clip prefix in front of each.
        /// </summary>
        public List<string> GetSingleActionList()
        {
            List<string> list = new List<string>();
            foreach (CStudioSingleActionInfo info in SortedValues<CStudioSingleActionInfo>(s_StudioSingleActionInfo))
            {
                list.Add(info.m_AnimationName);
            }
            return list;
        }

        private static List<T> SortedValues<T>(XQHashtable table) where T : class
        {
            List<uint> keys = new List<uint>();
            if (table != null)
            {
                foreach (DictionaryEntry entry in table)
                {
                    keys.Add(System.Convert.ToUInt32(entry.Key));
                }
            }
            keys.Sort();
            List<T> values = new List<T>();
            for (int i = 0; i < keys.Count; i++)
            {
                T value = table[keys[i]] as T;
                if (value != null)
                {
                    values.Add(value);
                }
            }
            return values;
        }
    }
}
