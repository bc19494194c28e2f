/*
 * Loads the chat emoticon, emoticon group, skin and color tables from one stream and answers
 * lookups by id. Load fills the four dictionaries in stream order. HandleEmoticon then lays the
 * emoticons out in 16-slot pages, padding with nulls so that each group starts on a new page, and
 * records each group's start page. The page and group lookups read that layout. Per-channel skin
 * lists and the group list are built lazily and reused.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天表情管理
	/// </summary>
	public class CChatMotionMgr : StaticDataMgrBase
	{
		/// <summary>
		/// 表情数据字典
		/// </summary>
		private Dictionary<short, CChatEmoticonInfo> m_EmoticonDic;
		
		/// <summary>
		/// 表情类型数据字典
		/// </summary>
		private Dictionary<short, CChatEmoticonGroupInfo> m_EmoticonGroupDic;
		
		/// <summary>
		/// 聊天皮肤
		/// </summary>
		private Dictionary<short, CChatSkinInfo> m_SkinDic;
		
		/// <summary>
		/// 聊天背景颜色
		/// </summary>
		private Dictionary<short, CChatColorInfo> m_ColorDic;
		
		/// <summary>
		/// 用于界面化直接读取的排序后的静态数据表情集合
		/// </summary>
		private List<CChatEmoticonInfo> m_AllEmoticonList;
		
		private List<CChatEmoticonGroupInfo> m_AllGroupList;
		
		/// <summary>
		/// 聊天皮肤按频道分类
		/// </summary>
		private Dictionary<ChatChannel, List<CChatSkinInfo>> m_ChannelSkinDic;
		
		/// <summary>
		/// 每一组分类的第一个表情
		/// </summary>
		private List<short> m_GroupIdList;
		
		/// <summary>
		/// 分组的起始页
		/// </summary>
		private Dictionary<short, int> m_PageIndexDic;
		
		/// <summary>
		/// 获得按数据表表情顺序排列的所有表情集合
		/// </summary>
		public List<CChatEmoticonInfo> AllEmoticonList
		{
			get
			{
				// This is the paged layout from HandleEmoticon, so it holds null slots that pad
				// each group's last page, and callers must skip them.
				return m_AllEmoticonList;
			}
		}
		
		public List<CChatEmoticonGroupInfo> AllGroupList
		{
			get
			{
				// Built once, and only after Load has created the group dictionary; later reads
				// return the same list instance.
				if(m_AllGroupList == null && m_EmoticonGroupDic != null)
				{
					m_AllGroupList = new List<CChatEmoticonGroupInfo>(m_EmoticonGroupDic.Values);
				}
				return m_AllGroupList;
			}
		}
		
		public CChatMotionMgr()
		{
		}
		
		#region 加载数据解析
		
		public bool Load (XQFileStream file)
		{
			// On a null or closed stream nothing is changed and false is returned, so earlier
			// loaded data stays.
			if( file != null && file.IsOpen() )
			{
				//解析表情静态数据
				m_EmoticonDic = new Dictionary<short, CChatEmoticonInfo>();
				// The four tables are read back to back from the same stream, so this call order
				// has to match the file layout.
				this._Load<short, CChatEmoticonInfo>(file, ref m_EmoticonDic);
				m_EmoticonGroupDic = new Dictionary<short, CChatEmoticonGroupInfo>();
				this._Load<short, CChatEmoticonGroupInfo>(file, ref m_EmoticonGroupDic);
				m_SkinDic = new Dictionary<short, CChatSkinInfo>();
				this._Load<short, CChatSkinInfo>(file, ref m_SkinDic);
				m_ColorDic = new Dictionary<short, CChatColorInfo>();
				this._Load<short, CChatColorInfo>(file, ref m_ColorDic);
				
				HandleEmoticon();
				return true;
			}
			return false;
		}
		
		#endregion
		
		/// <summary>
		/// 根据页数获取组Id
		/// </summary>
		public short GetGroupIdByPage(int pageId)
		{
			// Walks groups in page order and keeps the last one whose start page is not above
			// pageId. With starts g1:0, g2:1, g3:3 and pageId 2, g1 and g2 are kept, then g3 stops
			// the loop and g2 is returned. A pageId below the first start gives -1.
			short groupId = -1;
			if(m_GroupIdList != null && m_PageIndexDic != null)
			{
				for(int i = 0; i < m_GroupIdList.Count; i++)
				{
					if(m_PageIndexDic.ContainsKey(m_GroupIdList[i]) && pageId < m_PageIndexDic[m_GroupIdList[i]])
					{
						break;
					}
					groupId = m_GroupIdList[i];
				}
			}
			return groupId;
		}
		
		/// <summary>
		/// 根据组Id获取页码
		/// </summary>
		public int GetPageByGroupId(short groupId)
		{
			if(m_PageIndexDic != null && m_PageIndexDic.ContainsKey(groupId))
			{
				return m_PageIndexDic[groupId];
			}
			// Unknown ids give 0, the same value as the first group's start page.
			return 0;
		}
		
		/// <summary>
		/// 获取一个频道的皮肤列表
		/// </summary>
		public List<CChatSkinInfo> GetSkinListByChannel(ChatChannel channel)
		{
			// The grouping is built on the first call after skins load and is then kept; null skin
			// rows are skipped.
			if(m_ChannelSkinDic == null && m_SkinDic != null)
			{
				m_ChannelSkinDic = new Dictionary<ChatChannel, List<CChatSkinInfo>>();
				ChatChannel ichannel = ChatChannel.None;
				foreach(CChatSkinInfo skin in m_SkinDic.Values)
				{
					if(skin != null)
					{
						ichannel = skin.Channel;
						if(!m_ChannelSkinDic.ContainsKey(ichannel))
						{
							m_ChannelSkinDic.Add(ichannel , new List<CChatSkinInfo>());
						}
						m_ChannelSkinDic[ichannel].Add(skin);
					}
				}
			}
			if(m_ChannelSkinDic != null && m_ChannelSkinDic.ContainsKey(channel))
			{
				return m_ChannelSkinDic[channel];
			}
			// Channels with no skins give null; a found list is the cached instance.
			return null;
		}
		
		public ChatChannel GetSkinChannel(short id)
		{
			//如果没有皮肤表为0的记录，这里的默认id传0没效果
			return GetSkinChannel(id, ChatChannel.None);
		}
		
		/// <summary>
		/// 获取一组静态数据
		/// </summary>
		public CChatEmoticonGroupInfo GetGroupInfoById(short id)
		{
			if(m_EmoticonGroupDic != null && m_EmoticonGroupDic.ContainsKey(id))
			{
				return m_EmoticonGroupDic[id];
			}
			return null;
		}
		
		/// <summary>
		/// 获取一个皮肤静态数据
		/// </summary>
		public CChatSkinInfo GetSkinInfoById(short id)
		{
			if(m_SkinDic != null && m_SkinDic.ContainsKey(id))
			{
				return m_SkinDic[id];
			}
			return null;
		}
		
		/// <summary>
		/// 获取一个颜色
		/// </summary>
		public Color GetColorById(short id, Color defaultColor)
		{
			// Id 0 always yields Color.clear, even if the color table has a row 0. Other ids fall
			// back to defaultColor when missing or null.
			if(id == 0)
			{
				return Color.clear;
			}
			if(m_ColorDic != null && m_ColorDic.ContainsKey(id))
			{
				CChatColorInfo info = m_ColorDic[id];
				if(info != null)
				{
					return info.ARGBColor;
				}
			}
			return defaultColor;
		}
		
		/// <summary>
		/// 获取表情类型
		/// </summary>
		public ChatEmoticonType GetEmoticonType(short id)
		{
			// Two lookups: the emoticon gives its GroupId, and that group holds the type; a miss
			// at either step gives None.
			CChatEmoticonInfo emoticonInfo = GetEmoticonById(id);
			if(emoticonInfo != null)
			{
				CChatEmoticonGroupInfo groupInfo = GetGroupInfoById(emoticonInfo.GroupId);
				if(groupInfo != null)
				{
					return groupInfo.EmoticonType;
				}
			}
			return ChatEmoticonType.None;
		}
		
		/// <summary>
		/// 获取Atlas名称
		/// </summary>
		public string GetAtlasNameByEmoticonId(short id)
		{
			CChatEmoticonInfo emoticonInfo = GetEmoticonById(id);
			if(emoticonInfo != null)
			{
				CChatEmoticonGroupInfo groupInfo = GetGroupInfoById(emoticonInfo.GroupId);
				if(groupInfo != null)
				{
					return groupInfo.Atlas;
				}
			}
			return null;
		}
		
		/// <summary>
		/// 获取表情
		/// </summary>
		public CChatEmoticonInfo GetEmoticonById(short id)
		{
			if(m_EmoticonDic != null && m_EmoticonDic.ContainsKey(id))
			{
				return m_EmoticonDic[id];
			}
			return null;
		}
		
		/// <summary>
		/// 获取所有表情的图集名称
		/// </summary>
		public List<string> GetEmoticonAtlases()
		{
			List<string> allAtlases = new List<string>();
			
			if(m_EmoticonGroupDic != null)
			{
				string tarAtlas = null;
				foreach(CChatEmoticonGroupInfo groupInfo in m_EmoticonGroupDic.Values)
				{
					if(groupInfo != null)
					{
						tarAtlas = groupInfo.Atlas;
						if(!string.IsNullOrEmpty(tarAtlas) && !allAtlases.Contains(tarAtlas))
						{
							allAtlases.Add(tarAtlas);
						}
					}
				}
			}
			
			return allAtlases;
		}
		
		/// <summary>
		/// 是否是表情
		/// </summary>
		public bool IsEmoticon(short id)
		{
			return m_EmoticonDic != null && m_EmoticonDic.ContainsKey(id);
		}
		
		/// <summary>
		/// 排序所有表情
		/// </summary>
		private int SortAllEmotion(CChatEmoticonInfo x, CChatEmoticonInfo y)
		{
			if(x == null || y == null)
			{
				if(x == null && y == null)
				{
					return 0;
				}
				else if(x == null)
				{
					return 1;
				}
				else
				{
					return -1;
				}
			}
			
			// Real entries order by GroupId first and by Key inside a group, which keeps each
			// group contiguous for paging; nulls sort last.
			if(x.GroupId != y.GroupId)
			{
				return x.GroupId.CompareTo(y.GroupId);
			}
			return x.Key.CompareTo(y.Key);
		}
		
		private ChatChannel GetSkinChannel(short id, ChatChannel defaultChannel)
		{
			CChatSkinInfo skinInfo = GetSkinInfoById(id);
			if(skinInfo != null)
			{
				return skinInfo.Channel;
			}
			return defaultChannel;
		}
		
		/// <summary>
		/// 处理表情
		/// </summary>
		private void HandleEmoticon()
		{
			m_AllEmoticonList = new List<CChatEmoticonInfo>(m_EmoticonDic.Values);
			m_PageIndexDic = new Dictionary<short, int>();
			m_GroupIdList = new List<short>();
			
			m_AllEmoticonList.Sort(SortAllEmotion);
			
			// short.MinValue stands for no current group, so the first entry with any other group
			// id opens page 0.
			short curGroupId = short.MinValue;
			CChatEmoticonInfo curInfo = null;
			int i = 0, groupIndex = 0;
			
			//每页16个，某组表情最后一页不满时用空表情补上
			for(int j = 0; j < m_AllEmoticonList.Count; j++)
			{
				curInfo = m_AllEmoticonList[j];
				if(curInfo != null && curInfo.GroupId != curGroupId)
				{
					// i counts slots, including inserted nulls. A new group that arrives off a
					// page boundary gets a null inserted at j, which pushes it to j+1 where it is
					// seen again, until i reaches a multiple of 16. Example: group 1 with 5
					// entries fills slots 0-4, 11 nulls fill slots 5-15, and group 2 opens at slot
					// 16, page 1.
					if(i % 16 == 0)
					{
						curGroupId = curInfo.GroupId;
						groupIndex = i / 16;
						
						if(!m_PageIndexDic.ContainsKey(curGroupId))
						{
							m_PageIndexDic.Add(curGroupId, groupIndex);
							m_GroupIdList.Add(curGroupId);
						}
						else
						{
							// A group seen twice is logged and not registered again, so its first
							// start page is kept.
							Debug.LogError("CChatMotionMgr.HandleEmoticon m_PageIndexDic ContainsKey groupId:" + curGroupId);
						}
					}
					else
					{
						m_AllEmoticonList.Insert(j, null);
					}
				}
				i++;
			}
		}
	}
}
