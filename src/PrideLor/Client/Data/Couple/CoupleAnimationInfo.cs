using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Row layout: id ushort, boy and girl animation names (ushort length + UTF-8).
    /// </summary>
    public class CoupleAnimationInfo : IStaticDataBase
    {
        public ushort m_nIndex = 0;
        public string m_BoyAniName = string.Empty;
        public string m_GirlAniName = string.Empty;

        public uint ID
        {
            get { return m_nIndex; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadUShort(ref m_nIndex);
            m_BoyAniName = file.ReadString();
            m_GirlAniName = file.ReadString();
            return !file.IsFailed;
        }
    }
}
