using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// One entry of the message box. Opening it shows the window m_UIFlag with m_WndData, or, when
    /// the flag is none, sends m_FunctionName with m_WndData to m_Target.
    /// </summary>
    public class MsgBoxInfo
    {
        public MsgBoxInfoType m_Type;
        public UIFlag m_UIFlag = UIFlag.none;
        public object m_WndData;
        public string m_Content = string.Empty;
        public GameObject m_Target;
        public string m_FunctionName = string.Empty;
    }
}
