using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Scene
{
    /// <summary>
    /// One dance stage scene. Row layout: scene byte, name, icon and scene-file and music-choice icon
    /// strings (ushort length + UTF-8), fresher flag byte.
    /// </summary>
    public class CSceneInfo : IStaticDataBase
    {
        public byte m_nSceneID = 0;
        public string m_strSceneName = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strSceneFile = string.Empty;
        public string m_strChooseMusicIcon = string.Empty;
        public bool m_bIsFresher = false;

        public uint ID
        {
            get { return m_nSceneID; }
        }

        public bool Load(XQFileStream file)
        {
            file.ReadByte(ref m_nSceneID);
            m_strSceneName = file.ReadString();
            m_strIcon = file.ReadString();
            m_strSceneFile = file.ReadString();
            m_strChooseMusicIcon = file.ReadString();
            m_bIsFresher = file.ReadBoolEx();
            return !file.IsFailed;
        }
    }
}
