/*
 * Keeps the scene table in a dictionary keyed by scene ID. Load fills it through the base class's
 * _Load, then GetSceneByID and GetAllScene read it.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Scene
{
    public class CSceneInfoManager : StaticDataMgrBase
    {
        private Dictionary<uint, CSceneInfo> m_Scenes = new Dictionary<uint, CSceneInfo>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CSceneInfo>(file, m_Scenes);
            return !file.IsFailed;
        }

        /// <summary>
        /// The scenes in the table's order.
        /// </summary>
        public List<CSceneInfo> GetAllScene()
        {
            // A fresh list on each call, so callers may change it without touching the table.
            return new List<CSceneInfo>(m_Scenes.Values);
        }

        public CSceneInfo GetSceneByID(byte nSceneID)
        {
            CSceneInfo info;
            // The byte ID widens to the uint key; an unknown scene gives null rather than
            // throwing.
            return m_Scenes.TryGetValue(nSceneID, out info) ? info : null;
        }
    }
}
