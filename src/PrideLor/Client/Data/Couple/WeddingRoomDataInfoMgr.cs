/*
 * Reads the wedding room rows into a list through the base _Load and returns that same list. Load
 * gives false for a null or closed stream, and otherwise whether the stream has not failed.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    public class WeddingRoomDataInfoMgr : StaticDataMgrBase
    {
        private List<WeddingRoomSceneInfo> m_RoomTypes = new List<WeddingRoomSceneInfo>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<WeddingRoomSceneInfo>(file, m_RoomTypes);
            return !file.IsFailed;
        }

        public List<WeddingRoomSceneInfo> GetAllWeddingRoomType()
        {
            return m_RoomTypes;
        }
    }
}
