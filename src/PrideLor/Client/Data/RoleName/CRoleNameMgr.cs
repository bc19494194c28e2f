using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.RoleName
{
    /// <summary>
    /// Parts for random role names. File layout: three string lists (ushort count, then strings
    /// with ushort length): surnames, boy names, girl names.
    /// </summary>
    public class CRoleNameMgr
    {
        private List<string> m_Surnames = new List<string>();
        private List<string> m_BoyNames = new List<string>();
        private List<string> m_GirlNames = new List<string>();
        private Random m_Random = new Random();

        public bool HasData
        {
            get { return m_Surnames.Count > 0 && (m_BoyNames.Count > 0 || m_GirlNames.Count > 0); }
        }

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            ReadList(file, m_Surnames);
            ReadList(file, m_BoyNames);
            ReadList(file, m_GirlNames);
            return !file.IsFailed;
        }

        private static void ReadList(XQFileStream file, List<string> list)
        {
            list.Clear();
            ushort num = file.ReadUShort();
            for (ushort i = 0; i < num && !file.IsFailed; ++i)
            {
                list.Add(file.ReadString());
            }
        }

        /// <summary>
        /// A surname and a given name for the sex (Male boy, otherwise girl), different from the
        /// current name when possible and no longer than nMaxCount characters; the current name
        /// when there is no data.
        /// </summary>
        public string GetRandomName(Sex_Type nSex, string strCurName, int nMaxCount)
        {
            List<string> names = nSex == Sex_Type.Male ? m_BoyNames : m_GirlNames;
            if (!HasData || names.Count == 0)
            {
                return strCurName;
            }
            string name = strCurName;
            for (int i = 0; i < 10; ++i)
            {
                name = m_Surnames[m_Random.Next(m_Surnames.Count)] + names[m_Random.Next(names.Count)];
                if (nMaxCount > 0 && name.Length > nMaxCount)
                {
                    name = name.Substring(0, nMaxCount);
                }
                if (name != strCurName)
                {
                    break;
                }
            }
            return name;
        }
    }
}
