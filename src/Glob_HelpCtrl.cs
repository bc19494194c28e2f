/*
 * Help popup that shows a title and tip text over a blocking layer. Awake sets the font and hides
 * it. Show activates both objects and, when tweening, scales the content to m_MaxScale over
 * m_TweenTime seconds. HideHelp stops that tween and snaps the content back to m_MinScale, so each
 * Show grows from the same start.
 */
using UnityEngine;

public class Glob_HelpCtrl : MonoBehaviour 
{

    [SerializeField]
    private GameObject m_Content;
    
    [SerializeField]
    private GameObject m_Blocking;

    [SerializeField]
    private UILabel m_LblHelpTitle;
    [SerializeField]
    private UILabel m_LblHelpTips;

    private void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        HideHelp();
    }

    [SerializeField]
    private bool m_NeedTween = true;
    [SerializeField]
    private float m_TweenTime = 1;
    [SerializeField]
    private Vector3 m_MinScale = Vector3.zero;
    [SerializeField]
    private Vector3 m_MaxScale = Vector3.zero;

    /// <summary>
    /// A null argument keeps that label's previous text.
    /// </summary>
    public void SetHelp(string helpTitle,string helpTips)
    {
        if (helpTips != null)
        {
            m_LblHelpTips.text = helpTips;
        }

        if (helpTitle != null)
        {
            m_LblHelpTitle.text = helpTitle;
        }
    }

    public void Show()
    {
        m_Content.SetActive(true);
        m_Blocking.SetActive(true);

        if (m_NeedTween)
        {
            iTween.ScaleTo(m_Content, m_MaxScale, m_TweenTime);
        }
    }

    public void HideHelp()
    {
        if (m_NeedTween)
        {
            iTween.Stop(m_Content);
            m_Content.transform.localScale = m_MinScale;    
        }

        m_Content.SetActive(false);
        m_Blocking.SetActive(false);
    }

    private void OnHideHelp()
    {
        HideHelp();
    }
}
