/*
 * Stores one ushort from a skin-unlock row and reports it as text in the second slot of a cached
 * tip array; for example, 120 gives {null, "120"}.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天解锁玩家相关信息
	/// </summary>
	public class CChatUnlockUShort : ISkinUnlock, IXQFileLoadable
	{
		private ushort m_Value;
		
		private string[] m_TipsCache;
		
		/// <summary>
		/// 解锁玩家相关信息的唯一id，用于外部区分对象类型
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
					m_TipsCache = new string[] {null, m_Value.ToString()};
				}
				return m_TipsCache;
			}
		}
		
		public bool IsDataValid
		{
			get
			{
				// Valid whenever Key is anything but None; the loaded value is not checked.
				return Key != ChatUnlockType.None;
			}
		}
		
		public CChatUnlockUShort()
		{
		}
		
		public bool Load(XQFileStream file)
		{
			if(file != null && file.IsOpen())
			{
				m_Value = file.ReadUShort();
				return true;
			}
			return false;
		}
	}
}
