/*
 * Reads one row linking a studio theme to a background: a uint row ID, a byte theme ID and a uint
 * background ID, all printed by ToString.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStudioThemeBGInfo
	{
		public uint m_nID;

		public byte m_bThemeID;

		public uint m_nBGID;

		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref this.m_nID);
			file.ReadByte(ref this.m_bThemeID);
			file.ReadUInt(ref this.m_nBGID);
			return true;
		}

		public override string ToString()
		{
			return string.Format("ID: {0},ThemeID: {1},BGID: {2}", this.m_nID, this.m_bThemeID, this.m_nBGID);
		}
	}
}
