/*
 * Reads one studio single action record: a uint ID followed by a name and an animation name, each
 * prefixed by its ushort length.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Studio
{
	public class CStudioSingleActionInfo
	{
		public uint m_ID;

		public string m_Name = string.Empty;

		public string m_AnimationName = string.Empty;

		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref this.m_ID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_Name, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_AnimationName, strLen);
			return true;
		}
	}
}
