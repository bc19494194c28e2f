/*
 * Scrollable rule text panel with an optional close callback.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class Glob_RuleCtrl : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_LblRule;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    private Callback m_OnHideCallBack = null;

    /// <summary>
    /// Sets the text and scroll position but leaves the panel hidden, so the caller must activate
    /// it afterwards.
    /// </summary>
    public void SetRule(string content)
    {
        if (m_LblRule != null)
        {
            m_LblRule.text = content;
        }

        if (m_DragPanel != null)
        {
            m_DragPanel.ResetPosition();
        }

        gameObject.SetActive(false);
    }

    public void SetOnHide(Callback onHide)
    {
        m_OnHideCallBack = onHide;
    }

    /// <summary>
    /// The callback runs before the panel hides and stays registered for later closes.
    /// </summary>
    private void OnClickCloseBtn()
    {
        if (m_OnHideCallBack != null)
            m_OnHideCallBack();

        m_DragPanel.ResetPosition();
        gameObject.SetActive(false);
    }

}
