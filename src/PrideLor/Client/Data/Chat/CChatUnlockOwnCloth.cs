/*
 * Reads a count-prefixed list of item ids for a skin unlock. On the first Tips read it joins their
 * item names with the localized comma into the second slot of a cached tip array.
 */
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天解锁装备物品
	/// </summary>
	public class CChatUnlockOwnCloth : ISkinUnlock, IXQFileLoadable
	{
		private List<uint> m_OwnClothList;
		
		private string[] m_TipsCache;
		
		/// <summary>
		/// 解锁装备物品的唯一id，用于外部区分对象类型
		/// </summary>
		public ChatUnlockType Key { get; set; }
		
		public string[] Tips
		{
			get
			{
				// A zero count in the file leaves the list null, so Tips stays null.
				if(m_TipsCache == null && m_OwnClothList != null)
				{
					StringBuilder strBulder = new StringBuilder();
					string comma = SystemTips.GetTipsContent("All_Comma");
					for(int i = 0; i < m_OwnClothList.Count; i++)
					{
						if(i != 0)
						{
							strBulder.Append( comma );
						}
						strBulder.Append( StaticData.ItemDataMgr.GetItemName( m_OwnClothList[i] ) );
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
		
		public CChatUnlockOwnCloth()
		{
		}
		
		public bool Load(XQFileStream file)
		{
			if(file != null && file.IsOpen())
			{
				// A ushort count precedes that many uint item ids; IsDataValid depends only on
				// Key, not on this data.
				ushort arrayCount = file.ReadUShort();
				if(arrayCount > 0)
				{
					m_OwnClothList = new List<uint>();
					for(int i = 0; i < arrayCount; i++)
					{
						m_OwnClothList.Add( file.ReadUInt() );
					}
				}
				return true;
			}
			return false;
		}
	}
}
