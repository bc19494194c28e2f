/*
 * Reads one item cost as a uint item id followed by a ushort count; Matune is fixed at -1.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 聊天使用道具
	/// </summary>
	public class CChatUseItem : IItemBriefInfo, IXQFileLoadable
	{
		public uint ItemId { get; private set; }
		
		public ushort Count { get; private set; }
		
		public int Matune
		{
			get
			{
				return -1;
			}
		}
		
		public CChatUseItem()
		{
		}
		
		public bool Load(XQFileStream file)
		{
			// A null or closed stream leaves both values at zero and returns false.
			if(file != null && file.IsOpen())
			{
				ItemId = file.ReadUInt();
				Count = file.ReadUShort();
				return true;
			}
			return false;
		}
	}
}
