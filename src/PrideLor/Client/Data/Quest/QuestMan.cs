/*
 * Loads quest data from an XQFileStream in a fixed order: the header's size fields and its groups
 * keyed by group ID, then a ushort count of quest documents. Each document is indexed by its
 * BaseInfo.ID so GetQuestByID can find it.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;


namespace PrideLor.Client.Data.Quest
{
    public class QuestHeader
    {
        Dictionary<ushort, QuestGroup> questGroup = new Dictionary<ushort, QuestGroup>();

        public Dictionary<ushort, QuestGroup> Group
        {
            get
            {
                return questGroup;
            }
        }

        public bool LoadHeader(XQFileStream xFs)
        {
            ushort TotalMemSize = 0;
            // TotalMemSize and unknown1 are read only to move the stream past them; their values
            // are discarded.
            xFs.ReadUShort(ref TotalMemSize);
            ushort unknown1 = 0;
            xFs.ReadUShort(ref unknown1);
            ushort GroupCount = 0;
            xFs.ReadUShort(ref GroupCount);
            for (ushort i = 0; i < GroupCount; i++)
            {
                QuestGroup group = new QuestGroup();
                group.ReadDoc(xFs);

                // Indexer assignment lets a later group with the same ID replace an earlier one.
                // Nothing here clears the dictionary, so reloading adds to the groups already
                // held.
                this.questGroup[group.nGroupID] = group;
            }

            return true;
        }
    }

    public class QuestMan
    {
        private const int C_MAX_QUEST_DATA_SIZE = 64000;

        Dictionary<ushort, CQuestDocNew> mapQuestDocNew = new Dictionary<ushort, CQuestDocNew>();

        QuestHeader questHeader = new QuestHeader();

        public QuestMan()
        {            
        }

        public QuestHeader Header
        {
            get
            {
                return questHeader;
            }
        }

        public bool LoadQuest(XQFileStream xFs)
        {
            mapQuestDocNew.Clear();
            questHeader.LoadHeader(xFs);

            ushort size = 0;
            xFs.ReadUShort(ref size);
            for (int i = 0; i < size; i++)
            {
                CQuestDocNew doc = new CQuestDocNew();
                doc.Load(xFs);
                // Unlike groups, duplicate quest IDs keep the first document. Later ones with the
                // same ID are logged and dropped.
                if (!mapQuestDocNew.ContainsKey(doc.BaseInfo.ID))
                {
                    mapQuestDocNew.Add(doc.BaseInfo.ID, doc);
                }
                else
                {
                    Debug.Log("Duplicate quest,quest id is : " + doc.BaseInfo.ID.ToString());
                }
            }

            return true;
        }

        public CQuestDocNew GetQuestByID(ushort id)
        {
            CQuestDocNew doc = null;
            // Returns null when no document with this ID was loaded.
            mapQuestDocNew.TryGetValue(id, out doc);

            return doc;
        }
    }
}
