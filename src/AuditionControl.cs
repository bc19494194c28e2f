/*
 * Shows the audition window. On show it deactivates every object in one list and the children of
 * every object in another, then starts a coroutine that runs the match's initialization and sets
 * ReadyShow when it finishes. On hide it tells the match to hide before the base hide logic runs.
 */
using System.Collections;
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 试镜界面管理
/// </summary>
public class AuditionControl : UIWnd
{
    [SerializeField]
    private GameObject[] m_SelfNeedHide; //隐藏自己的GameObject	

    [SerializeField]
    private GameObject[] m_ChildNeedHide; //隐藏子节点的GameObject
    [SerializeField]
    private CMatchBase m_MatchBase;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_audition; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        foreach (GameObject gameObj in m_SelfNeedHide)
        {
            gameObj.SetActive(false);
        }

        foreach (GameObject gameObj in m_ChildNeedHide)
        {
            foreach (Transform m_transform in gameObj.transform)
            {
                m_transform.gameObject.SetActive(false);
            }
        }

        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        // Steps the match's enumerator once per frame. A nested enumerator it yields is not
        // stepped into.
        IEnumerator itor = m_MatchBase.InitMatch();
        while(itor.MoveNext())
            yield return null;

        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        m_MatchBase.OnHideMatch();
        base.OnHideWnd();
    }
}
