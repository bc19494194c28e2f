/*
 * Window for ui_superosu. On show, it advances m_MatchBase.InitMatch one step per frame and then
 * sets ReadyShow; on hide, it calls OnHideMatch before the base hide.
 */
using PrideLor.Client.Common;
using System.Collections;
using UnityEngine;

public class  CSuperOsuControl :UIWnd
{

    public override UIFlag UIID
    {
        get { return UIFlag.ui_superosu; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        IEnumerator itor = m_MatchBase.InitMatch();
        // Values that InitMatch yields are not themselves awaited; each step just takes one frame.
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

    [SerializeField]
    private CMatchBase m_MatchBase;
}
