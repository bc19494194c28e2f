/*
 * Holds one eagerly created instance that applies the vsync count to Unity's QualitySettings and
 * can attach a ShowFrame counter to a given object. InitGameSetting does both, and a nonzero vsync
 * count is applied only when PlayerSetting.UseVSync is on.
 */
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Setting
{
    public class GameSetting
    {
        private static GameSetting mInstance = new GameSetting();

        private int m_nVSyncCount = 0;
        private ShowFrame m_DebugFrame = null;

        public GameSetting()
        {
        }

        public static GameSetting gameSetting
        {
            get { return GameSetting.mInstance; }
        }

        public int VSyncCount
        {
            set
            {
                // With UseVSync off, the requested count becomes 0; for example, a request of 1
                // becomes 0. QualitySettings is assigned even when the stored value did not
                // change.
                int nVSyncCount = PlayerSetting.UseVSync ? value : 0;
                if (m_nVSyncCount != nVSyncCount)
                {
                    m_nVSyncCount = nVSyncCount;
                }
                QualitySettings.vSyncCount = m_nVSyncCount;
            }
        }

        public ShowFrame DebugFrame
        {
            get { return m_DebugFrame; }
        }

        public void InitGameSetting(GameObject targetObject, bool showFrame, int vsyncCount)
        {
            if (showFrame)
            {
                m_DebugFrame = targetObject.AddComponent(typeof(ShowFrame)) as ShowFrame;
            }
            VSyncCount = vsyncCount;
        }

    }
}
