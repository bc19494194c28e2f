/*
 * Keeps one byte from a skin-unlock table row and turns it into a three-slot tip array on first
 * read, with the first slot null.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天解锁灯笼串
	/// </summary>
	public class CChatUnlockLantern : ISkinUnlock, IXQFileLoadable
	{
		private byte m_Value;
		
		private string[] m_TipsCache;
		
		/// <summary>
		/// 解锁灯笼串的唯一id，用于外部区分对象类型
		/// </summary>
		public ChatUnlockType Key { get; set; }
		
		/// <summary>
		/// 有需求描述
		/// </summary>
		public string[] Tips
		{
			get
			{
				if(m_TipsCache == null)
				{
					//限时活动界面索引从0开始
					m_TipsCache = new string[] {null, (m_Value / 18 + 1).ToString(), (m_Value % 18).ToString()};
				}
				return m_TipsCache;
			}
		}
		
		public CChatUnlockLantern()
		{
		}
		
		public bool Load(XQFileStream file)
		{
			if(file != null && file.IsOpen())
			{
				m_Value = file.ReadByte();
				return true;
			}
			return false;
		}
	}
}
