/*
 * Reads a list of per-music completion records, each holding a music ID, a count and a nested set
 * of further completion conditions. QuestCompleteUseMusic.Load reads a record count and has
 * CompleteMusicInfo.Load read each record, keeping the first record per music ID.
 * CompleteMusicInfo.Load builds each nested condition through QuestCompleteFactory from a type
 * code and lets that condition read its own data, and Save writes a record back in the same
 * layout.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteUseMusic : IQuestComplete
    {
        private Dictionary<ushort, CompleteMusicInfo> m_MusicList = new Dictionary<ushort, CompleteMusicInfo>(); 

        public QuestCompleteUseMusic()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteUseMusic();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_UseMusic;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            ushort nCount = xFs.ReadUShort();
            for(ushort i = 0; i < nCount; i++)
            {
                CompleteMusicInfo musicInfo = new CompleteMusicInfo();
                musicInfo.Load(xFs);

                // A later record with a repeated music ID is still read in full, so the stream
                // stays aligned, but it is dropped.
                if(!m_MusicList.ContainsKey(musicInfo.MusicID))
                {
                    m_MusicList.Add(musicInfo.MusicID, musicInfo); 
                }
            }
        }

        public Dictionary<ushort, CompleteMusicInfo> MusicList
        {
            get
            {
                return m_MusicList;
            }
        }
    }

    public class CompleteMusicInfo
    {
        public CompleteMusicInfo()
        { }

        private ushort m_MusicID;

        private ushort m_Count;

        private Dictionary<Quest_Complete_Type, IQuestComplete> m_MusicQuest = new Dictionary<Quest_Complete_Type, IQuestComplete>(); 

        public Dictionary<Quest_Complete_Type, IQuestComplete> MusicQuest
        {
            get
            {
                return m_MusicQuest;
            }
        }

        public ushort MusicID
        {
            get
            {
                return m_MusicID;
            }
            set
            {
                m_MusicID = value; 
            }
        }

        public ushort CompleteCount
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = value;
            }
        }

        public void Load(XQFileStream xFs)
        {
            m_MusicID = xFs.ReadUShort();
            m_Count = xFs.ReadUShort(); 

            ushort nCount = xFs.ReadUShort();
            for (ushort i = 0; i < nCount; i++)
            {
                // The type is stored as a ushort, but only its low byte is kept when converting to
                // Quest_Complete_Type.
                Quest_Complete_Type type = (Quest_Complete_Type)(byte)xFs.ReadUShort();
                IQuestComplete quest = QuestCompleteFactory.Instance.Create(type);
                // A type the factory does not build is skipped without reading its data.
                if (quest != null)
                {
                    quest.Load(xFs);
                    // Add throws ArgumentException if the same type appears twice in one record.
                    m_MusicQuest.Add(type, quest); 
                }
            }
        }

        /// <summary>
        /// Writes the record in Load's order.
        /// </summary>
        public void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_MusicID);
            xFs.WriteUShort(m_Count);
            // The count is written as a ushort, the same width Load reads.
            xFs.WriteUShort((ushort)m_MusicQuest.Count);
            foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> item in m_MusicQuest)
            {
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }
        }
    }
}
