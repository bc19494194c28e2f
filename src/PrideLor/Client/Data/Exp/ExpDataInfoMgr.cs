using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.UnlockFunction;

namespace PrideLor.Client.Data.Exp
{
    /// <summary>
    /// The functions unlocked at each level.
    /// </summary>
    public class ExpDataInfoMgr : StaticDataMgrBase
    {
        private Dictionary<uint, LevelUnlockInfo> m_LevelUnlock = new Dictionary<uint, LevelUnlockInfo>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<LevelUnlockInfo>(file, m_LevelUnlock);
            return !file.IsFailed;
        }

        /// <summary>
        /// The unlock row of the given level, or null.
        /// </summary>
        public LevelUnlockInfo GetInfoByFuncId(int nLevel)
        {
            LevelUnlockInfo info;
            return nLevel >= 0 && m_LevelUnlock.TryGetValue((uint)nLevel, out info) ? info : null;
        }
    }
}
