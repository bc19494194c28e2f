using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// The message box panel. One panel is shared by the screens: each screen docks it under its own
/// dock while shown and takes it off when hidden.
/// </summary>
public class MsgBoxUI_BoxCtrl : MonoBehaviour
{
    private static MsgBoxUI_BoxCtrl s_Instance;

    /// <summary>
    /// The panel's transform, or null before the first AttachMsgBox.
    /// </summary>
    public static Transform BoxPanelParent
    {
        get { return s_Instance != null ? s_Instance.transform : null; }
    }

    public static void AttachMsgBox(Transform dock)
    {
        AttachMsgBox(dock, Vector3.one);
    }

    /// <summary>
    /// Puts the panel under the dock at its origin with the given scale and shows it.
    /// </summary>
    public static void AttachMsgBox(Transform dock, Vector3 scale)
    {
        if (dock == null)
        {
            Debug.LogError("MsgBoxUI_BoxCtrl AttachMsgBox, dock can not be null.");
            return;
        }
        if (s_Instance == null)
        {
            GameObject go = new GameObject("MsgBoxUI_BoxCtrl");
            s_Instance = go.AddComponent<MsgBoxUI_BoxCtrl>();
        }
        Transform trans = s_Instance.transform;
        trans.parent = dock;
        trans.localPosition = Vector3.zero;
        trans.localScale = scale;
        s_Instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Takes the panel off its dock and hides it.
    /// </summary>
    public static void DettachMsgBox()
    {
        if (s_Instance != null)
        {
            s_Instance.transform.parent = null;
            s_Instance.gameObject.SetActive(false);
        }
    }

    private void OnClick()
    {
        UIMgr.ShowUISync(UIFlag.ui_msgbox);
    }

    private void OnDestroy()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }
}
