/*
 * Reads one studio background record in file order: a uint ID, a length-prefixed name and texture,
 * then the required item type and count. ToString gives the ID, name and texture as text.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStudioBGInfo
	{
		public uint m_nBGID;

		public string m_strName = "a";

		public string m_strTexture = "a";

		public uint m_nRequiredItemType;

		public ushort m_nRequiredItemCount;

		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref this.m_nBGID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_strName, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_strTexture, strLen);
			file.ReadUInt(ref this.m_nRequiredItemType);
			file.ReadUShort(ref this.m_nRequiredItemCount);
			return true;
		}

		public override string ToString()
		{
			return string.Format("m_nBGID: {0},Name: {1},Texture: {2}", this.m_nBGID, this.m_strName, this.m_strTexture);
		}
	}
}
