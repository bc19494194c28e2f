using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Row layout: npc id int, name string (ushort length + UTF-8), sex byte.
    /// </summary>
    public class BigMamaNpcData : IStaticDataBase
    {
        public int m_nNpcID = 0;
        public string m_strNpcName = string.Empty;
        public byte m_nNpcSex = 0;

        public uint ID
        {
            get { return (uint)m_nNpcID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadInt(ref m_nNpcID);
            m_strNpcName = file.ReadString();
            file.ReadByte(ref m_nNpcSex);
            return !file.IsFailed;
        }
    }
}
