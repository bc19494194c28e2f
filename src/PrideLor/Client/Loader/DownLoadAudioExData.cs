using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// How a downloaded song is to be made into a clip.
    /// </summary>
    public class DownLoadAudioExData
    {
        public bool m_bThreeD;
        public AudioType m_AudioType;

        public DownLoadAudioExData(bool threeD, AudioType audioType)
        {
            m_bThreeD = threeD;
            m_AudioType = audioType;
        }
    }
}
