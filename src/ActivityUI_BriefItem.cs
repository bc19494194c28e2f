/*
 * Renders one cell of the announcement brief grid. On creation it takes the ActivityControl from
 * the grid's attach data and points its button at it. On each show it writes the announcement
 * title and keeps the info for ActivityControl.OnClickBrief.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 公告摘要
/// </summary>
public class ActivityUI_BriefItem : MonoBehaviour
{
    #region variable

    [SerializeField] private UILabel m_Brief = null;
    [SerializeField] private UIButtonMessage m_Button = null;
    private ActivityControl m_Control = null;
    public CAnnounceInfo m_Info = null;

    #endregion

    #region help function

    private void SetBrief(CAnnounceInfo info)
    {
        if (info != null)
        {
            m_Brief.text = info.m_strAnnounceTitle;
            m_Info = info;
        }
        else
        {
            Debug.Log("Set Brief Error: info is null");
        }
    }

    #endregion
    #region UI callback

    void OnCellCreate(List<object> attachData)
    {
        // Index 0 is the control because ActivityUI_BriefList.Awake attaches it before the drag
        // panel.
        m_Control = (ActivityControl)attachData[0];
        m_Button.target = m_Control.gameObject;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        CAnnounceInfo info = (CAnnounceInfo)refreshData;
        // An unchanged title skips SetBrief, so m_Info is replaced only when the title differs.
        if (info != null && !m_Brief.text.Equals(info.m_strAnnounceTitle))
        {
            SetBrief(info);
        }
    }
    #endregion
}
