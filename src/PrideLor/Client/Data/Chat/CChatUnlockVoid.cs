/*
 * Marks an unlock with no requirement: it has no tips, and Load reads nothing, so the stream
 * position is left where it was.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天解锁无需求
	/// </summary>
	public class CChatUnlockVoid : ISkinUnlock, IXQFileLoadable
	{
		/// <summary>
		/// 无需求唯一id，用于外部区分对象类型
		/// </summary>
		public ChatUnlockType Key { get; set; }

		/// <summary>
		/// 无该需求就无描述
		/// </summary>
		public string[] Tips
		{
			get
			{
				return null;
			}
		}

		public bool IsDataValid
		{
			get
			{
				return Key != ChatUnlockType.None;
			}
		}

		public CChatUnlockVoid()
		{
		}

		public bool Load(XQFileStream file)
		{
			return true;
		}
	}
}
