using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// A window opened and closed through UIMgr. Each window class names its flag through UIID; UIMgr
/// finds the class of a flag by that, or, for a class that names none, by the prefab named after
/// the flag, which holds it (UIID is then the flag it was opened as). Its NetObserver registrations live while the window exists
/// and stop when it is closed (destroyed).
/// </summary>
public class UIWnd : NetMonoBehaviour
{
    private UIFlag m_PreWndID = UIFlag.none;
    internal UIFlag m_OpenedAs = UIFlag.none;
    private bool m_bReadyShow = false;
    private Callback m_HideWndHandler = null;

    public virtual UIFlag UIID
    {
        get { return m_OpenedAs; }
    }

    public virtual UIType WndType
    {
        get { return UIType.Normal; }
    }

    /// <summary>
    /// The window to show again when this one is closed; none shows nothing.
    /// </summary>
    public UIFlag PreWndID
    {
        get { return m_PreWndID; }
        set { m_PreWndID = value; }
    }

    /// <summary>
    /// Set by the window once its content is built; cleared by UIMgr before each show.
    /// </summary>
    public bool ReadyShow
    {
        get { return m_bReadyShow; }
        set { m_bReadyShow = value; }
    }

    public bool IsShowing
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// handler runs each time UIMgr hides the window, after OnHideWnd.
    /// </summary>
    public void AddHideWndHanlder(Callback handler)
    {
        m_HideWndHandler += handler;
    }

    internal void NotifyHideWnd()
    {
        if (m_HideWndHandler != null)
        {
            m_HideWndHandler();
        }
    }

    protected virtual void Awake()
    {
    }

    public virtual void OnShowWnd(WndData wndData)
    {
    }

    public virtual void OnHideWnd()
    {
    }

    public virtual void OnRefreshWnd()
    {
    }
}
