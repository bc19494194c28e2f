using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// A photo loaded from disk, kept by PhotoLoader with the number of users holding it.
    /// </summary>
    public class PhotoInfo
    {
        public int m_AssetRefer;
        public Texture2D m_Texture;
        public byte[] m_Bytes;
    }
}
