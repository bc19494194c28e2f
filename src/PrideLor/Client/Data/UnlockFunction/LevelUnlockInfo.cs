/*
 * One level's unlock record: the level number, which also serves as its ID, a count-prefixed list
 * of function IDs, and a count-prefixed list of length-prefixed description strings.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.UnlockFunction
{
    public class LevelUnlockInfo : IStaticDataBase, IXQFileLoadable
    {
        /// <summary>
        /// Because the ID is the level, a record for level 0 is dropped by _Load's nonzero-ID
        /// check.
        /// </summary>
        public uint ID
        {
            get { return m_Level; }
        }

        public ushort m_Level = 0;
        public List<uint> m_FunctionID = new List<uint>();
        public List<string> m_Describe = new List<string>();

        /// <summary>
        /// The lists are appended to, not cleared, so Load relies on being called once on a fresh
        /// record, as _Load does.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            ushort strlen = 0;
            string str = null;
            m_Level = file.ReadUShort();

            ushort i = 0;
            ushort idNum = file.ReadUShort();//id数量
            uint id = 0;
            for (i = 0; i < idNum; i++)
            {
                id = file.ReadUInt();
                m_FunctionID.Add(id);
            }

            ushort desNum = file.ReadUShort();//描述数量
            // Each description is a ushort length, followed by ReadString of that length.
            for (i = 0; i < desNum; i++)
            {
                strlen = file.ReadUShort();
                // str is reused and refilled on each pass, then its value is added to the list.
                file.ReadString(ref str, strlen);
                m_Describe.Add(str);
            }

            return true;
        }
    }
}
