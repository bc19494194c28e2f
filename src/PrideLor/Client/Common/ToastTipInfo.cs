using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// One toast: its text, where it shows, its offset from there, the delay before it fades and
    /// what to call when it is gone.
    /// </summary>
    public class ToastTipInfo
    {
        public string m_Tips = string.Empty;
        public ToastPos m_TipsPos = ToastPos.Default;
        public Vector2 m_TipsOffset = Vector2.zero;
        public float m_Delay = 0f;
        public OnFinishToast m_OnFinishToast = null;
    }
}
