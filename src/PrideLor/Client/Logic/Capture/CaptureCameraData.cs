/*
 * Renders each non-null camera, in list order, into one shared render texture with a 24-bit depth
 * buffer, then copies the result into a new readable Texture2D kept in the base class's m_Texture.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.Capture
{
    /// <summary>
    /// A picture made by rendering the given cameras, in list order, into one texture.
    /// </summary>
    public class CaptureCameraData : CaptureDataBase
    {
        public CaptureCameraData CaptureCamera(List<Camera> cams, int width, int height, TextureOrientation orientation)
        {
            return CaptureCamera(cams, width, height, orientation, TextureFormat.RGB24);
        }

        public CaptureCameraData CaptureCamera(List<Camera> cams, int width, int height, TextureOrientation orientation, TextureFormat format)
        {
            m_Orientation = orientation;
            // Sizes below 1 become 1, so a zero or negative request still gives a 1 by 1 texture.
            width = Mathf.Max(1, width);
            height = Mathf.Max(1, height);

            RenderTexture rt = new RenderTexture(width, height, 24);
            if (cams != null)
            {
                for (int i = 0; i < cams.Count; i++)
                {
                    Camera cam = cams[i];
                    if (cam != null)
                    {
                        RenderTexture oldTarget = cam.targetTexture;
                        cam.targetTexture = rt;
                        cam.Render();
                        // Each camera gets its own target back, so the capture leaves the cameras
                        // as it found them.
                        cam.targetTexture = oldTarget;
                    }
                }
            }

            // ReadPixels reads from the active render texture, so the previous active texture is
            // put back after the copy.
            RenderTexture oldActive = RenderTexture.active;
            RenderTexture.active = rt;
            m_Texture = new Texture2D(width, height, format, false);
            m_Texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            m_Texture.Apply();
            RenderTexture.active = oldActive;
            Object.Destroy(rt);
            return this;
        }

        public void ReleaseTexture()
        {
            ReleaseImage();
        }
    }
}
