/*
 * Reads two tables from one stream into two maps that the lookups search by npc id cast to uint.
 * Both getters give null on a miss.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Big mama NPCs and their stories: the NPC table, then the story table.
    /// </summary>
    public class DanceGroupInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, BigMamaNpcData> m_Npcs = new Dictionary<uint, BigMamaNpcData>();
        private Dictionary<uint, BigMamaStoryData> m_Stories = new Dictionary<uint, BigMamaStoryData>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<BigMamaNpcData>(file, m_Npcs);
            // Must come after the NPC table: both are read back to back from the same stream, so
            // swapping them would misread both.
            _Load<BigMamaStoryData>(file, m_Stories);
            return !file.IsFailed;
        }

        public BigMamaNpcData GetBigMamaNpcByID(int nNpcID)
        {
            BigMamaNpcData data;
            // A negative id casts to a large uint, for example -1 becomes 4294967295, and simply
            // misses.
            return m_Npcs.TryGetValue((uint)nNpcID, out data) ? data : null;
        }

        public BigMamaStoryData GetStoryByNpcID(int nNpcID)
        {
            BigMamaStoryData data;
            return m_Stories.TryGetValue((uint)nNpcID, out data) ? data : null;
        }
    }
}
