/*
 * Holds one pose record read from a binary stream: an int ID, then pose name, boy animation and
 * girl animation, each a ushort length followed by the string, with the ID exposed as an unsigned
 * key.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Amusement
{
	public class AmusementPoseData : IStaticDataBase
	{
		public int m_PoseID;

		public string m_PoseName = string.Empty;

		public string m_BoyAniName = string.Empty;

		public string m_GirlAniName = string.Empty;

		public uint ID
		{
			get
			{
				return (uint)this.m_PoseID;
			}
		}

		public bool Load(XQFileStream file)
		{
			file.ReadInt(ref this.m_PoseID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_PoseName, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_BoyAniName, strLen);
			file.ReadUShort(ref strLen);
			file.ReadString(ref this.m_GirlAniName, strLen);
			return true;
		}
	}
}
