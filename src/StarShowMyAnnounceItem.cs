/*
 * Shows one of the player's own announcements as a list row. Show fills the title, the rare mark
 * and the starting seconds, then gives both buttons to the controller's guide. After that the list
 * calls OnUpdate each frame, and RefreshTime redraws only when the whole-second count changes. At
 * zero it swaps the quick button and its price for the award button. A guide entry is handled
 * locally: its buttons finish guide steps and send no message.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;

/// <summary>
/// One of my running announcements: title and time left, counted down each frame by the list;
/// while it runs the quick-finish button shows its price, once done the reward button is offered.
/// </summary>
public class StarShowMyAnnounceItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LblTitle;
    [SerializeField]
    private UILabel m_LblTime;
    [SerializeField]
    private UILabel m_LblQuickPrice;
    [SerializeField]
    private GameObject m_BtnQuick;
    [SerializeField]
    private GameObject m_BtnAward;
    [SerializeField]
    private GameObject m_GoRare;

    private StarShowMyAnnounceInfo m_Info;
    private StarShowAnnounceCtrl m_Ctrl;
    private float m_LeftTime;
    /// <summary>
    /// RefreshTime never yields more than int.MaxValue, so this start value always forces the first
    /// redraw.
    /// </summary>
    private uint m_ShownSeconds = uint.MaxValue;

    public StarShowMyAnnounceInfo Info { get { return m_Info; } }

    /// <summary>
    /// Seconds as h:mm:ss, e.g. 3725 gives 1:02:05.
    /// </summary>
    public static string FormatDuration(long seconds)
    {
        // A negative count shows as 0:00:00.
        if (seconds < 0)
        {
            seconds = 0;
        }
        // Hours do not wrap: 90000 seconds gives 25:00:00.
        return string.Format("{0}:{1:D2}:{2:D2}", seconds / 3600, (seconds / 60) % 60, seconds % 60);
    }

    public void Show(StarShowMyAnnounceInfo info, StarShowAnnounceCtrl ctrl)
    {
        m_Info = info;
        m_Ctrl = ctrl;
        if (m_BtnQuick != null)
        {
            // The handlers are bound even when info is null; a click on such a row returns at once
            // on the null m_Info.
            UIEventListener.Get(m_BtnQuick).onClick = OnClickQuick;
        }
        if (m_BtnAward != null)
        {
            UIEventListener.Get(m_BtnAward).onClick = OnClickAward;
        }
        if (info == null)
        {
            return;
        }
        string title = null;
        if (info.m_IsGuide)
        {
            title = StarShowData.GetGuideAnnTitle();
        }
        else
        {
            CStarShowDataMgr mgr = StaticData.StarShowDataMgr;
            if (mgr != null)
            {
                title = mgr.GetAnnouceTitleById(info.m_nAnnounceId);
            }
        }
        if (m_LblTitle != null)
        {
            m_LblTitle.text = title ?? string.Empty;
        }
        if (m_GoRare != null)
        {
            m_GoRare.SetActive(info.m_HasRare);
        }
        m_LeftTime = info.m_nDuration;
        // Resetting the shown count makes RefreshTime redraw, even when the new entry has the same
        // seconds as the one shown before.
        m_ShownSeconds = uint.MaxValue;
        RefreshTime();
        if (m_Ctrl != null)
        {
            // A missing button makes the row itself the guide target.
            m_Ctrl.SetGuideTrans(StarShowGuideStep.AnnQuick, m_BtnQuick != null ? m_BtnQuick.transform : transform);
            m_Ctrl.SetGuideTrans(StarShowGuideStep.AnnAward, m_BtnAward != null ? m_BtnAward.transform : transform);
            m_Ctrl.ShowGuide(StarShowData.CurGuideStep);
        }
    }

    /// <summary>
    /// Called each frame by the list; the labels change only when a whole second passes.
    /// </summary>
    public void OnUpdate(float deltaTime)
    {
        // Once the time reaches zero the refreshes stop and the finished buttons stay shown.
        if (m_Info != null && m_LeftTime > 0f)
        {
            m_LeftTime -= deltaTime;
            RefreshTime();
        }
    }

    void RefreshTime()
    {
        // The count is rounded up so that 0 appears only when the time is fully spent; 2.3 s left
        // shows 3. Min keeps CeilToInt within int range.
        uint seconds = m_LeftTime > 0f ? (uint)Mathf.CeilToInt(Mathf.Min(m_LeftTime, int.MaxValue)) : 0u;
        if (seconds == m_ShownSeconds)
        {
            return;
        }
        m_ShownSeconds = seconds;
        bool finished = seconds == 0;
        if (m_LblTime != null)
        {
            // A guide entry keeps the time and price blank but still swaps the buttons.
            m_LblTime.text = finished || m_Info.m_IsGuide ? string.Empty : FormatDuration(seconds);
        }
        if (m_LblQuickPrice != null)
        {
            // The price is worked out from the seconds still left, so it falls as the countdown
            // runs.
            m_LblQuickPrice.text = finished || m_Info.m_IsGuide ? string.Empty : StarShowData.GetQuickFinishPrice(seconds).ToString();
        }
        if (m_BtnQuick != null)
        {
            m_BtnQuick.SetActive(!finished);
        }
        if (m_BtnAward != null)
        {
            m_BtnAward.SetActive(finished);
        }
    }

    void OnClickQuick(GameObject go)
    {
        if (m_Info == null)
        {
            return;
        }
        if (m_Info.m_IsGuide)
        {
            // The guide entry is not on the server; it finishes here.
            m_LeftTime = 0f;
            // With the time at zero, RefreshTime hides the quick button and shows the award
            // button.
            RefreshTime();
            if (m_Ctrl != null)
            {
                m_Ctrl.FinishGuide(StarShowGuideStep.AnnQuick);
            }
            return;
        }
        // Only the id is sent; this row's countdown is left as it is.
        StarShowData.SendQuickFinishMsg(m_Info.m_Id);
    }

    void OnClickAward(GameObject go)
    {
        if (m_Info == null)
        {
            return;
        }
        if (m_Info.m_IsGuide)
        {
            if (m_Ctrl != null)
            {
                m_Ctrl.FinishGuide(StarShowGuideStep.AnnAward);
                // After the award step is finished, the controller moves to the My tab.
                m_Ctrl.OnTabMy();
            }
            return;
        }
        StarShowData.SendGetAnnRewardMsg(m_Info.m_Id);
    }
}
