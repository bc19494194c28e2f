/*
 * Reads one studio theme record in a fixed field order: byte ID, length-prefixed name, player
 * limit, invitee type, default background, required level and item, default time, then a renew
 * flag with its item cost and time. Each read fills the next field, so the order here must match
 * the file layout one for one, and changing it shifts every later value.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStudioThemeInfo
	{
		public byte m_ID;

		public string m_ThemeName = string.Empty;

		public byte m_MaxPlayerCount;

		public byte m_ThemeInviteeType;

		public uint m_ThemeDefaultBG;

		public ushort m_RequiredLevel;

		public uint m_nRequiredItemType;

		public ushort m_nRequiredItemCount;

		public uint m_nDefaultTimeCount;

		public bool m_bCanRenew;

		public uint m_nRenewRequiredItemType;

		public ushort m_nRenewRequirtedItemCount;

		public uint m_nRenewTimeCount;

		public bool Load(ref XQFileStream file)
		{
			file.ReadByte(ref this.m_ID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_ThemeName, strLen);
			file.ReadByte(ref this.m_MaxPlayerCount);
			file.ReadByte(ref this.m_ThemeInviteeType);
			file.ReadUInt(ref this.m_ThemeDefaultBG);
			file.ReadUShort(ref this.m_RequiredLevel);
			file.ReadUInt(ref this.m_nRequiredItemType);
			file.ReadUShort(ref this.m_nRequiredItemCount);
			file.ReadUInt(ref this.m_nDefaultTimeCount);
			file.ReadBool(ref this.m_bCanRenew);
			file.ReadUInt(ref this.m_nRenewRequiredItemType);
			file.ReadUShort(ref this.m_nRenewRequirtedItemCount);
			file.ReadUInt(ref this.m_nRenewTimeCount);
			return true;
		}
	}
}
