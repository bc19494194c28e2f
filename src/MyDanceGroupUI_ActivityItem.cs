/*
 * One entry in the dance group activity list, showing an activity's time and text and a background
 * sprite chosen by activity type, with an optional tip marker. Clicks are passed back to the
 * owning MyDanceGroupUI_ActivityList with the stored type, so InitActivityItem must run before a
 * click has any effect.
 */
using UnityEngine;

public class MyDanceGroupUI_ActivityItem : DragpanelItem
{
    [SerializeField]
    UILabel m_LblTime;
    [SerializeField]
    UILabel m_LblInfo;
    [SerializeField]
    UISprite m_SprBack;
    [SerializeField]
    GameObject m_GoTips;

    private MyDanceGroupUI_ActivityList m_ActivityList;
    private PrideLor.Client.Common.DanceGroupActivityType m_ActivityType;

    public void InitActivityItem(PrideLor.Client.Common.DanceGroupActivityItemInfo info, bool showTips, MyDanceGroupUI_ActivityList activityList)
    {
        m_ActivityList = activityList;
        m_ActivityType = info.m_nType;
        // Each view part is optional and is skipped when it is not assigned.
        if (m_LblTime != null)
        {
            m_LblTime.text = info.m_StrTime;
        }
        if (m_LblInfo != null)
        {
            m_LblInfo.text = info.m_StrInfo;
        }
        if (m_SprBack != null)
        {
            string strSpr = GetSpriteByType(m_ActivityType);
            // Types without a sprite return null, which leaves the current background sprite in
            // place.
            if (!string.IsNullOrEmpty(strSpr))
            {
                m_SprBack.spriteName = strSpr;
            }
        }

        ShowTips(showTips);
    }

    public void ShowTips(bool isShow)
    {
        if (m_GoTips != null)
        {
            m_GoTips.SetActive(isShow);
        }
    }

    /// <summary>
    /// Does nothing until InitActivityItem has set the owning list.
    /// </summary>
    void OnClickItem()
    {
        if (m_ActivityList != null)
        {
            m_ActivityList.OnAcitictyItem(m_ActivityType);
        }
    }

    private string GetSpriteByType(PrideLor.Client.Common.DanceGroupActivityType type)
    {
        if (type == PrideLor.Client.Common.DanceGroupActivityType.Fire)
        {
            return "wthd_dianhuo";
        }
        if (type == PrideLor.Client.Common.DanceGroupActivityType.BigMama)
        {
            return "wthd_jinjidama";
        }
        if (type == PrideLor.Client.Common.DanceGroupActivityType.Fairy)
        {
            return "wthd_mijing";
        }
        if (type == PrideLor.Client.Common.DanceGroupActivityType.CatWalk)
        {
            return "wthd_ttai";
        }
        return null;
    }
}
