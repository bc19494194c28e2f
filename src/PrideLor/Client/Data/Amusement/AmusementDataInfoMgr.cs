/*
 * Loads the amusement scene table into a list and looks scenes up by scene id together with their
 * cross-line flag. The same scene id can appear once for each flag value.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Amusement
{
    public class AmusementDataInfoMgr : StaticDataMgrBase
    {
        private List<AmusementSceneData> m_Scenes = new List<AmusementSceneData>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<AmusementSceneData>(file, m_Scenes);
            return !file.IsFailed;
        }

        /// <summary>
        /// The table's scenes, in a list of the caller's own (the create dialog's type list sorts and
        /// filters it in place).
        /// </summary>
        public List<AmusementSceneData> GetAllAmusementSceneList()
        {
            // This is a shallow copy: sorting or removing from it leaves m_Scenes in table order,
            // but the scene objects are shared.
            return new List<AmusementSceneData>(m_Scenes);
        }

        public AmusementSceneData GetCrossLineAmusementSceneByID(int nSceneID)
        {
            return Find(nSceneID, true);
        }

        public AmusementSceneData GetNoCrossLineAmusementSceneByID(int nSceneID)
        {
            return Find(nSceneID, false);
        }

        /// <summary>
        /// A linear search that returns the first row matching both the id and the flag, or null.
        /// For example, if only a cross-line row has id 3, the non-cross-line lookup for 3 gives
        /// null.
        /// </summary>
        private AmusementSceneData Find(int nSceneID, bool bCrossLine)
        {
            foreach (AmusementSceneData data in m_Scenes)
            {
                if (data.m_SceneID == nSceneID && data.m_bCrossLine == bCrossLine)
                {
                    return data;
                }
            }
            return null;
        }
    }
}
