/*
 * Runs the drum window. Opening it starts match initialisation as a coroutine and hides the listed
 * objects and the children of the other listed objects. Closing it hides the match before the base
 * window closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class TaiguControl : UIWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_taigu;
        }
    }

    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;

    [SerializeField]
    private CMatchBase m_MatchBase;

    public override void OnShowWnd(WndData wndData)
    {
        this.StartCoroutine(Init());

        foreach(GameObject obj in m_SelfNeedHide)
        {
            obj.SetActive(false);
        }

        foreach(GameObject obj in m_ChildNeedHide)
        {
            // Only the children are deactivated; each listed parent stays active.
            foreach(Transform child in obj.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator Init()
    {
        IEnumerator itor = m_MatchBase.InitMatch();
        // Steps InitMatch by hand and discards each yielded value, so each step takes exactly one
        // frame.
        while(itor.MoveNext())
        {
            yield return null;
        }
        // Set only after InitMatch is fully finished.
        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        m_MatchBase.OnHideMatch();
        base.OnHideWnd();
    }
}
