/*
 * Reads one studio group action record from a binary stream: a uint ID, then six length-prefixed
 * strings (four position animations, an icon and an atlas), then the consume item ID and count.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStudioGroupActionInfo
	{
		public uint m_ID;

		public uint m_nConsumeItemID;

		public ushort m_nConsumeItemCount;

		public string m_Pos1Ani = string.Empty;

		public string m_Pos2Ani = string.Empty;

		public string m_Pos3Ani = string.Empty;

		public string m_Pos4Ani = string.Empty;

		public string m_Icon = string.Empty;

		public string m_Atlas = string.Empty;

		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref this.m_ID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Pos1Ani, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Pos2Ani, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Pos3Ani, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Pos4Ani, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Icon, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Atlas, strLen);
			// In the file the consume item fields come after the strings, though they are declared
			// before them, so the reads must stay in this order.
			file.ReadUInt(ref this.m_nConsumeItemID);
			file.ReadUShort(ref this.m_nConsumeItemCount);
			return true;
		}
	}
}
