using System.Collections;
using PrideLor.Client.Common;

/// <summary>
/// The heart-beat match window: shows the match (CHeartBeatMatch), which hides the window at the
/// room's end.
/// </summary>
public class HeartBeatControl : UIWnd
{
    [UnityEngine.SerializeField]
    private CMatchBase m_MatchBase;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_heartbeat; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        IEnumerator itor = m_MatchBase.InitMatch();
        while (itor.MoveNext())
        {
            yield return null;
        }
        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        m_MatchBase.OnHideMatch();
        base.OnHideWnd();
    }
}
