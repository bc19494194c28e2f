using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Model
{
    /// <summary>
    /// One dance mode. Row layout: mode byte, name, icon and description strings (ushort length +
    /// UTF-8), required level ushort, music-choice icon string.
    /// </summary>
    public class CModelInfo : IStaticDataBase
    {
        public byte m_nModelID = 0;
        public string m_strModelName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strDesc = string.Empty;
        public ushort m_nLevel = 0;
        public string m_strChooseMusicIcon = string.Empty;

        public uint ID
        {
            get { return m_nModelID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadByte(ref m_nModelID);
            m_strModelName = file.ReadString();
            m_strIcon = file.ReadString();
            m_strDesc = file.ReadString();
            file.ReadUShort(ref m_nLevel);
            m_strChooseMusicIcon = file.ReadString();
            return !file.IsFailed;
        }
    }
}
