using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Row layout: npc id int.
    /// </summary>
    public class BigMamaStoryData : IStaticDataBase
    {
        public int m_nNpcID = 0;

        public uint ID
        {
            get { return (uint)m_nNpcID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadInt(ref m_nNpcID);
            return !file.IsFailed;
        }
    }
}
