/*
 * Parses the studio configuration stream into six ID-keyed tables and answers group-action
 * animation lookups. LoadStudioInfo reads six count-prefixed sections in a fixed order:
 * backgrounds, theme backgrounds, single actions, group actions, theme group actions and themes.
 * For each section it clears the matching table, has a fresh record load itself from the stream,
 * and passes that record to the matching Register method. The Register methods drop null records,
 * zero IDs and duplicate IDs. The two public query methods find a group-action record by ID and
 * map a player count or a seat position onto its four per-position animation names.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
    public partial class CStudioInfoManager
    {
        /// <summary>
        /// Six instance-level lookup tables, one per file section, each keyed by the record's ID
        /// with the parsed record as value; they are filled only through the Register methods
        /// below.
        /// </summary>
        private XQHashtable s_StudioBgInfo = new XQHashtable();
        private XQHashtable s_StudioThemeBgInfo = new XQHashtable();
        private XQHashtable s_StudioSingleActionInfo = new XQHashtable();
        private XQHashtable s_StudioGroupActionInfo = new XQHashtable();
        private XQHashtable s_StudioThemeGroupActionInfo = new XQHashtable();
        private XQHashtable s_StudioThemeInfo = new XQHashtable();

        public CStudioInfoManager()
        {

        }

        public bool LoadStudioInfo(XQFileStream file)
        {
            // A null or unopened stream returns false without touching any table, so data from a
            // previous load stays in place.
            if (file != null && file.IsOpen())
            {
                ushort count = 0;
                // Every section starts with a ushort record count, so a section holds at most
                // 65535 records; the ushort loop index stays below the count and cannot wrap.
                file.ReadUShort(ref count);


               
                //背景信息
                {
       

                    // Each table is cleared just before its own section is read, so a reload
                    // replaces entries rather than merging them; while loading, tables for later
                    // sections still hold the previous data.
                    ClearStudioBgInfo();
                    for (ushort i = 0; i < count; i++)
                    {
                        CStudioBGInfo info = new CStudioBGInfo();
                        // Sections are read back to back from one stream, so each record's Load
                        // must consume exactly its own bytes; reading too few or too many shifts
                        // every later record and section.
                        info.Load(ref file);

                        RegisterStudioBgInfo(info);
                    }
                }

                count = 0;
                file.ReadUShort(ref count);

                //主题背景信息
                {
                    ClearStudioThemeBgInfo();
                    for (ushort i = 0; i < count; i++)
                    {
                        CStudioThemeBGInfo info = new CStudioThemeBGInfo();
                        info.Load(ref file);

                        RegisterStudioThemeBgInfo(info);
                    }
                }

                //单人动作信息
                {
                    ClearStudioSingleActionInfo();

                    count = 0;
                    file.ReadUShort(ref count);

                    for (ushort i = 0; i < count; i++)
                    {
                        CStudioSingleActionInfo info = new CStudioSingleActionInfo();
                        info.Load(ref file);

                        RegisterStudioSingleActionInfo(info);
                    }
                }

                //组合动作信息
                count = 0;
                file.ReadUShort(ref count);
                {
                    ClearStudioGroupActionInfo();
                    for (ushort i = 0; i < count; i++)
                    {
                        CStudioGroupActionInfo info = new CStudioGroupActionInfo();
                        info.Load(ref file);

                        RegisterStudioGroupActionInfo(info);
                    }
                }



                //主题动作信息
                count = 0;
                file.ReadUShort(ref count);
                {
                    ClearStudioThemeGroupActionInfo();
                    for (ushort i = 0; i < count; i++)
                    {
                        CStuidoThemeGroupInfo info = new CStuidoThemeGroupInfo();
                        info.Load(ref file);

                        RegisterStudioThemeGroupActionInfo(info);
                    }
                }



                //主题信息
                count = 0;
                file.ReadUShort(ref count);
                {
                    ClearStudioThemeInfo();
                    for (ushort i = 0; i < count; i++)
                    {
                        CStudioThemeInfo info = new CStudioThemeInfo();
                        info.Load(ref file);

                        RegisterStudioThemeInfo(info);
                    }
                }

                // The stream is closed here on the success path only, so the caller must not reuse
                // it after a successful load.
                file.Close();

                return true;
            }

            return false;
        }

        void RegisterStudioBgInfo(CStudioBGInfo info)
        {
            // Records with ID 0 are dropped, and for a repeated ID the first record read is kept
            // and later ones are silently ignored; the other five Register methods apply the same
            // rule to their own ID field.
            if (info != null && info.m_nBGID > 0 && !s_StudioBgInfo.ContainsKey(info.m_nBGID))
            {
                s_StudioBgInfo.Add(info.m_nBGID, info);
            }
        }

        void ClearStudioBgInfo()
        {
            if (s_StudioBgInfo != null)
            {
                s_StudioBgInfo.Clear();
            }
        }

        void RegisterStudioThemeBgInfo(CStudioThemeBGInfo info)
        {
            if (info != null && info.m_nID > 0 && !s_StudioThemeBgInfo.ContainsKey(info.m_nID))
            {
                s_StudioThemeBgInfo.Add(info.m_nID, info);
            }
        }

        void ClearStudioThemeBgInfo()
        {
            if (s_StudioThemeBgInfo != null)
            {
                s_StudioThemeBgInfo.Clear();
            }
        }

        void RegisterStudioSingleActionInfo(CStudioSingleActionInfo info)
        {
            if (info != null && info.m_ID > 0 && !s_StudioSingleActionInfo.ContainsKey(info.m_ID))
            {
                s_StudioSingleActionInfo.Add(info.m_ID, info);
            }
        }

        void ClearStudioSingleActionInfo()
        {
            if (s_StudioSingleActionInfo != null)
            {
                s_StudioSingleActionInfo.Clear();
            }
        }

        void RegisterStudioGroupActionInfo(CStudioGroupActionInfo info)
        {
            if (info != null && info.m_ID > 0 && !s_StudioGroupActionInfo.ContainsKey(info.m_ID))
            {
                s_StudioGroupActionInfo.Add(info.m_ID, info);
            }
        }

        void ClearStudioGroupActionInfo()
        {
            if (s_StudioGroupActionInfo != null)
            {
                s_StudioGroupActionInfo.Clear();
            }
        }

        void RegisterStudioThemeGroupActionInfo(CStuidoThemeGroupInfo info)
        {
            if (info != null && info.m_ID > 0 && !s_StudioThemeGroupActionInfo.ContainsKey(info.m_ID))
            {
                s_StudioThemeGroupActionInfo.Add(info.m_ID, info);
            }
        }

        void ClearStudioThemeGroupActionInfo()
        {
            if (s_StudioThemeGroupActionInfo != null)
            {
                s_StudioThemeGroupActionInfo.Clear();
            }
        }

        void RegisterStudioThemeInfo(CStudioThemeInfo info)
        {
            if (info != null && info.m_ID > 0 && !s_StudioThemeInfo.ContainsKey(info.m_ID))
            {
                s_StudioThemeInfo.Add(info.m_ID, info);
            }
        }

        void ClearStudioThemeInfo()
        {
            if (s_StudioThemeInfo != null)
            {
                s_StudioThemeInfo.Clear();
            }
        }

        /// <summary>
        /// Returns the animation names for the first playerCount positions of the group, in
        /// position order; for example playerCount 3 gives m_Pos1Ani, m_Pos2Ani and m_Pos3Ani. A
        /// count outside 1 to 4, or an ID with no group, yields an empty list rather than null.
        /// </summary>
        public List<string> GetStudioGroupActionListByID(int playerCount, uint id)
        {
            List<string> list = new List<string>();
            CStudioGroupActionInfo group = GetStudioActionGroupByID(id);
            if (group != null)
            {
                switch (playerCount)
                {
                    case 1:
                        {
                            list.Add(group.m_Pos1Ani);
                        }
                        break;
                    case 2:
                        {
                            list.Add(group.m_Pos1Ani);
                            list.Add(group.m_Pos2Ani);
                        }
                        break;
                    case 3:
                        {
                            list.Add(group.m_Pos1Ani);
                            list.Add(group.m_Pos2Ani);
                            list.Add(group.m_Pos3Ani);
                        }
                        break;
                    case 4:
                        {
                            list.Add(group.m_Pos1Ani);
                            list.Add(group.m_Pos2Ani);
                            list.Add(group.m_Pos3Ani);
                            list.Add(group.m_Pos4Ani);
                        }
                        break;
				}
			}

            return list;
        }

		/// <summary>
		/// pos is zero-based while the fields are numbered from one: pos 0 returns m_Pos1Ani and
		/// pos 3 returns m_Pos4Ani. Any other pos, or a missing group, returns string.Empty.
		/// </summary>
		public string GetGroupActionNameByPos(uint id, byte pos)
		{
			CStudioGroupActionInfo group = GetStudioActionGroupByID(id);
			if (group != null)
			{
				if (pos == 0)
				{
					return group.m_Pos1Ani;
				}
				else if (pos == 1)
				{
					return group.m_Pos2Ani;
				}
				else if (pos == 2)
				{
					return group.m_Pos3Ani;
				}
				else if (pos == 3)
				{
					return group.m_Pos4Ani;
				}
			}
			return string.Empty;
		}
	}
}
