using System;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.Capture
{
    /// <summary>
    /// A captured picture: the texture, where it is saved, which share entry took it and which
    /// window opens after the share screen.
    /// </summary>
    public abstract class CaptureDataBase
    {
        public delegate void CaptureCallback(CaptureDataBase data);

        /// <summary>
        /// How the picture lies relative to the screen; the share screen picks its layout by this
        /// value as an index.
        /// </summary>
        public enum TextureOrientation : byte
        {
            Upright = 0,
            DOWN = 1,
            Flip = 2,
            UpVertical = 3,
            DownVertical = 4,
        }

        public Texture2D m_Texture;
        public string m_AbsoluteParentPath;
        public string m_FileName;
        public ShareUIFlag m_ShareUI;
        public UIFlag m_NextShowUI = UIFlag.none;
        protected TextureOrientation m_Orientation = TextureOrientation.Upright;

        protected CaptureDataBase()
        {
            m_AbsoluteParentPath = CommonValue.ImageDir + "Capture/";
            m_FileName = "Capture_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        }

        public TextureOrientation GetOrientation()
        {
            return m_Orientation;
        }

        public void ReleaseImage()
        {
            if (m_Texture != null)
            {
                UnityEngine.Object.Destroy(m_Texture);
                m_Texture = null;
            }
        }
    }
}
