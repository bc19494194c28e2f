/*
 * Reads one row tying a byte studio theme ID to a uint group action ID, after the row's own uint
 * ID.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStuidoThemeGroupInfo
	{
		public uint m_ID;

		public byte m_ThemeID;

		public uint m_GroupActionID;

		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref this.m_ID);
			file.ReadByte(ref this.m_ThemeID);
			file.ReadUInt(ref this.m_GroupActionID);
			return true;
		}
	}
}
