using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Music
{
    /// <summary>
    /// One song. Row layout: id ushort, name, singer, icon and file-name strings (ushort length +
    /// UTF-8), bpm ushort, duration ushort (seconds), unlock level ushort, icon atlas string, new flag byte.
    /// </summary>
    public class CMusicInfo : IStaticDataBase
    {
        public ushort m_nMusicID = 0;
        public string m_strMusicName = string.Empty;
        public string m_strSinger = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strFileName = string.Empty;
        public ushort m_nBpm = 0;
        public ushort m_nDuration = 0;
        public ushort m_nLevel = 0;
        public string m_strAtlas = string.Empty;
        public bool m_bIsNew = false;

        public string m_strSingerName
        {
            get { return m_strSinger; }
        }

        public string m_strMusicSource
        {
            get { return m_strFileName; }
        }

        /// <summary>Length in seconds.</summary>
        public ushort m_nTime
        {
            get { return m_nDuration; }
        }

        public uint ID
        {
            get { return m_nMusicID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadUShort(ref m_nMusicID);
            m_strMusicName = file.ReadString();
            m_strSinger = file.ReadString();
            m_strIcon = file.ReadString();
            m_strFileName = file.ReadString();
            file.ReadUShort(ref m_nBpm);
            file.ReadUShort(ref m_nDuration);
            file.ReadUShort(ref m_nLevel);
            m_strAtlas = file.ReadString();
            m_bIsNew = file.ReadBoolEx();
            return !file.IsFailed;
        }
    }
}
