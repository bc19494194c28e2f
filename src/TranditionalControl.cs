/*
 * Window for the traditional match. On show, it hides the configured objects and the children of
 * others, and runs the match's InitMatch coroutine, raising ReadyShow when it finishes. On hide,
 * the match cleans up before the base window does.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class TranditionalControl : UIWnd
{
    [SerializeField]
    private GameObject[] m_SelfNeedHide;

    [SerializeField]
    private GameObject[] m_ChildNeedHide;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get { return PrideLor.Client.Common.UIFlag.ui_tranditional; }
    }

    [SerializeField]
    private CMatchBase m_MatchBase;

    public override void OnShowWnd(WndData wndData)
    {
        StartCoroutine(Init());
        foreach (GameObject obj in m_SelfNeedHide)
        {
            obj.SetActive(false);
        }

        foreach (GameObject obj in m_ChildNeedHide)
        {
            foreach (Transform trans in obj.transform)
            {
                trans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each step of InitMatch is followed by a one-frame wait, and whatever it yields is dropped.
    /// </summary>
    IEnumerator Init()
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
