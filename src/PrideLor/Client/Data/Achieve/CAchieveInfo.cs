/*
 * Reads one achievement row from a table stream in field order and reports whether the stream was
 * still readable afterwards.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Achieve
{
    /// <summary>
    /// Row layout: id ushort, name, description and icon strings (ushort length + UTF-8).
    /// </summary>
    public class CAchieveInfo : IStaticDataBase
    {
        public ushort m_nID = 0;
        public string m_strName = string.Empty;
        public string m_strDesc = string.Empty;
        public string m_strIcon = string.Empty;

        public uint ID
        {
            get { return m_nID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadUShort(ref m_nID);
            m_strName = file.ReadString();
            m_strDesc = file.ReadString();
            m_strIcon = file.ReadString();
            // One check at the end is enough: after any short read the stream stays failed, and
            // later reads give 0 or empty strings.
            return !file.IsFailed;
        }
    }
}
