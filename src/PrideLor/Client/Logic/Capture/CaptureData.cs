using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

namespace PrideLor.Client.Logic.Capture
{
    /// <summary>
    /// A picture of the whole screen, read after the frame has been drawn.
    /// </summary>
    public class CaptureData : CaptureDataBase
    {
        /// <summary>
        /// startCB gets the new data before the frame is drawn (so the caller can hide or show
        /// things for the shot), endCB gets it with the texture filled.
        /// </summary>
        public static void CaptureImage(CaptureCallback startCB, CaptureCallback endCB, UIFlag nextShowUI)
        {
            CaptureData data = new CaptureData();
            data.m_NextShowUI = nextShowUI;
            if (MainCoroutine.mainCoroutine != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(data.CaptureScreen(startCB, endCB));
            }
            else
            {
                Debug.LogError("CaptureData.CaptureImage failed, MainCoroutine is null.");
            }
        }

        private IEnumerator CaptureScreen(CaptureCallback startCB, CaptureCallback endCB)
        {
            if (startCB != null)
            {
                startCB(this);
            }

            yield return new WaitForEndOfFrame();

            int width = Mathf.Max(1, Screen.width);
            int height = Mathf.Max(1, Screen.height);
            m_Texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            m_Texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            m_Texture.Apply();

            // The capture effect plays and, at its end, opens the sharing window with the shot
            // (PhotoCaptureControl), as after a role's photo.
            Messenger.Broadcast("PHOTOCAPTURE_SHOW_EFFECT");

            if (endCB != null)
            {
                endCB(this);
            }
        }
    }
}
