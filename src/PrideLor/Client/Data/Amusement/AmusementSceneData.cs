using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// Row layout: scene id int, cross-line flag byte, name, icon and unity scene strings (ushort length + UTF-8).
    /// </summary>
    public class AmusementSceneData : IStaticDataBase
    {
        public int m_SceneID = 0;
        public bool m_bCrossLine = false;
        public string m_SceneName = string.Empty;
        public string m_IconName = string.Empty;
        public string m_UnityName = string.Empty;

        public uint ID
        {
            get { return (uint)m_SceneID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadInt(ref m_SceneID);
            m_bCrossLine = file.ReadBoolEx();
            m_SceneName = file.ReadString();
            m_IconName = file.ReadString();
            m_UnityName = file.ReadString();
            return !file.IsFailed;
        }
    }
}
