/*
 * Reads a count-prefixed list of item costs for a skin unlock and renders them once into a cached
 * tip array whose second slot lists each item's name, count and unit.
 */
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天解锁消耗道具
	/// </summary>
	public class CChatUnlockUseItem : ISkinUnlock, IXQFileLoadable
	{
		private List<CChatUseItem> m_UseItemList;
		
		private string[] m_TipsCache;
		
		/// <summary>
		/// 解锁消耗道具的唯一id，用于外部区分对象类型
		/// </summary>
		public ChatUnlockType Key { get; set; }
		
		/// <summary>
		/// 描述：需求道具描述
		/// </summary>
		public string[] Tips
		{
			get
			{
				if(m_TipsCache == null && m_UseItemList != null)
				{
					StringBuilder strBulder = new StringBuilder();
					CChatUseItem item = null;
					string comma = SystemTips.GetTipsContent("All_Comma");
					string unit = SystemTips.GetTipsContent("ItemBag_Unit");
					for(int i = 0; i < m_UseItemList.Count; i++)
					{
						item = m_UseItemList[i];
						if(item != null)
						{
							if(i != 0)
							{
								strBulder.Append( comma );
							}
							// Each entry appends name, count and unit with no spaces, so an item
							// named N with Count 3 gives N3 followed by the unit text; entries are
							// joined by the localized comma.
							strBulder.Append( StaticData.ItemDataMgr.GetItemName(item.ItemId) );
							strBulder.Append( item.Count );
							strBulder.Append( unit );
						}
					}
					m_TipsCache = new string[] {null, strBulder.ToString()};
				}
				return m_TipsCache;
			}
		}
		
		public bool IsDataValid
		{
			get
			{
				return Key != ChatUnlockType.None;
			}
		}
		
		public CChatUnlockUseItem()
		{
		}
		
		public bool Load(XQFileStream file)
		{
			if(file != null && file.IsOpen())
			{
				// Each CChatUseItem reads its own id and count from the stream; a zero count
				// leaves the list null, and Tips with it.
				ushort arrayCount = file.ReadUShort();
				if(arrayCount > 0)
				{
					m_UseItemList = new List<CChatUseItem>();
					CChatUseItem item = null;
					for(int i = 0; i < arrayCount; i++)
					{
						item = new CChatUseItem();
						item.Load(file);
						m_UseItemList.Add(item);
					}
				}
				return true;
			}
			return false;
		}
	}
}
