/*
 * Prepares the rainbow match window: on show it deactivates the configured objects and every child
 * of the configured containers, then runs the match's initialisation across frames and marks the
 * window ready once it finishes. On hide, the match tears down before the base window does.
 */
using PrideLor.Client.Common;
using System.Collections;
using UnityEngine;

public class RainbowControl : UIWnd
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_rainbow; }
    }

    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;
    [SerializeField]
    private CMatchBase m_MatchBase;

    
    public override void OnShowWnd(WndData wndData)
    {
        foreach (GameObject go in m_SelfNeedHide)
        {
            if (null != go)
            {
                go.SetActive(false);
            }
        }

        foreach (GameObject go in m_ChildNeedHide)
        {
            foreach (Transform t in go.transform)
            {
                t.gameObject.SetActive(false);
            }
        }

        StartCoroutine(Init());
    }
    
    private IEnumerator Init()
    {
        // Each MoveNext runs InitMatch up to its next yield, and the loop waits one frame between
        // steps, so a long setup is spread over several frames.
        var itor = m_MatchBase.InitMatch();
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
