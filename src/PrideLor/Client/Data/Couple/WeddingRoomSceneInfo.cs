using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Row layout: room type byte, name and icon strings (ushort length + UTF-8).
    /// </summary>
    public class WeddingRoomSceneInfo : IStaticDataBase
    {
        public byte m_nWeddingType = 0;
        public string m_strRoomName = string.Empty;
        public string m_strWeddingIcon = string.Empty;

        public uint ID
        {
            get { return m_nWeddingType; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadByte(ref m_nWeddingType);
            m_strRoomName = file.ReadString();
            m_strWeddingIcon = file.ReadString();
            return !file.IsFailed;
        }
    }
}
