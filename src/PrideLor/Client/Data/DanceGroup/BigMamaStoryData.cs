using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Row layout: npc id int, ushort line count, then per line the speaking npc id byte and the
    /// text string (ushort length + UTF-8). The npcs taking part are the distinct speakers.
    /// </summary>
    public class BigMamaStoryData : IStaticDataBase
    {
        public int m_nNpcID = 0;
        public List<byte> m_ListNpcID = new List<byte>();
        public List<BigMamaStoryContent> m_ListContent = new List<BigMamaStoryContent>();

        public uint ID
        {
            get { return (uint)m_nNpcID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadInt(ref m_nNpcID);
            ushort count = file.ReadUShort();
            for (int i = 0; i < count && !file.IsFailed; i++)
            {
                byte npcId = file.ReadByte();
                string content = file.ReadString();
                m_ListContent.Add(new BigMamaStoryContent(npcId, content));
                if (!m_ListNpcID.Contains(npcId))
                {
                    m_ListNpcID.Add(npcId);
                }
            }
            return !file.IsFailed;
        }
    }
}
