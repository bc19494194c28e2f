/*
 * Rhythm-mode window that hides configured objects and the children of others when shown, then
 * runs match setup as a coroutine and sets ReadyShow when it ends.
 */
using UnityEngine;
using System.Collections;

public class RhythmControl:UIWnd
{
    [SerializeField]
    private GameObject []m_SelfNeedHide;

    [SerializeField]
    private GameObject []m_ChildNeedHide;

    [SerializeField]
    private CMatchBase m_MatchBase;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get { return PrideLor.Client.Common.UIFlag.ui_rhythm; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        foreach (GameObject item in m_SelfNeedHide)
        {
            if (null != item)
                item.SetActive(false);   //这里加个判断
        }

        // Only the direct children of each listed object are hidden, and the listed object stays
        // active.
        foreach (GameObject item in m_ChildNeedHide)
        {
            foreach (Transform child in item.transform)
            {
                if (null != child)
                    child.gameObject.SetActive(false);  //这里加个判断
            }
        }

        StartCoroutine(Init());
    }

    /// <summary>
    /// Advances InitMatch one step per frame and discards whatever the inner iterator yields, so a
    /// wait it yields is not honoured, only one frame.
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
        // The match is hidden before the base window hide runs.
        m_MatchBase.OnHideMatch();
        base.OnHideWnd();
    }
}
