/*
 * Fills one list row from an official announcement. The title is the guide text for the guide
 * entry, or else the static-data title looked up by announce id. The duration is the guide text or
 * FormatDuration of m_nDuration. A guide row registers itself with the controller so the guide can
 * point at it. A click finishes the choose step, then asks the controller for the detail.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;

/// <summary>
/// One official announcement in the announce list: title and shooting time; a
/// click opens its detail panel.
/// </summary>
public class StarShowOfficeAnnounceItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LblTitle;
    [SerializeField]
    private UILabel m_LblDuration;
    [SerializeField]
    private GameObject m_GoClick;

    private StarShowOfficeAnnounceInfo m_Info;
    private StarShowAnnounceCtrl m_Ctrl;

    public StarShowOfficeAnnounceInfo Info { get { return m_Info; } }

    public void Show(StarShowOfficeAnnounceInfo info, StarShowAnnounceCtrl ctrl)
    {
        m_Info = info;
        m_Ctrl = ctrl;
        if (m_GoClick != null)
        {
            // The handler is bound even when info is null; OnClickItem then does nothing because
            // m_Info is null.
            UIEventListener.Get(m_GoClick).onClick = OnClickItem;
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
        if (m_LblDuration != null)
        {
            m_LblDuration.text = info.m_IsGuide ? StarShowData.GetGuideAnnDuration() : StarShowMyAnnounceItem.FormatDuration(info.m_nDuration);
        }
        if (info.m_IsGuide && m_Ctrl != null)
        {
            m_Ctrl.ShowOfficeGuide(transform);
        }
    }

    void OnClickItem(GameObject go)
    {
        if (m_Ctrl != null && m_Info != null)
        {
            // This runs on every click, guide row or not, with this row's transform passed along.
            m_Ctrl.FinishGuide(StarShowGuideStep.AnnChoose, transform);
            m_Ctrl.ShowDetail(m_Info);
        }
    }
}
