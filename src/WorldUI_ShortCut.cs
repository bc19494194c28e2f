using UnityEngine;
using PrideLor.Client.Logic.Activity;

/// <summary>
/// The world screen's shortcut area: a second row of shortcuts that opens and closes, the
/// activity-centre badge that swings while something there waits to be claimed or read, and the
/// star-show button the guide points at.
/// </summary>
public class WorldUI_ShortCut : MonoBehaviour
{
    [SerializeField] private GameObject m_SecondRow = null;
    [SerializeField] private SwingAnimation_Control m_ActivityAniCtrl = null;
    [SerializeField] private Transform m_TransStarShow = null;

    /// <summary>
    /// True while the second row of shortcuts is open.
    /// </summary>
    public bool m_IsOpenSecond = false;

    public Transform TransStarShow
    {
        get { return m_TransStarShow; }
    }

    public void InitShortCut()
    {
        m_IsOpenSecond = m_SecondRow != null && m_SecondRow.activeSelf;
        ActivityEffect();
    }

    public void ActivityEffect()
    {
        if (m_ActivityAniCtrl == null)
        {
            return;
        }

        if (AllActivityData.HasReceiveOrUnRead())
        {
            m_ActivityAniCtrl.ShowTipLabel(string.Empty);
            m_ActivityAniCtrl.PlaySwingAni();
        }
        else
        {
            m_ActivityAniCtrl.HideTipLabel();
            m_ActivityAniCtrl.StopSwingAni();
        }
    }
}
