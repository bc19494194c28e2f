/*
 * Shows the time-egg state of the current room in one of three panels: no egg, an egg counting
 * down, or an egg ready to open. Init picks the panel from the egg info, chooses a relation word
 * by comparing the egg's couple role id with the player's couple, and subscribes RefreshTime to
 * the egg's OnFinish event. While the countdown runs, RefreshTime rewrites the label. Once it
 * receives a non-positive time it calls Init again, and the panel switches according to the egg's
 * current end time.
 */
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network;
using PrideLor.Client.Network.TimeEgg;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class TimeEggStateRoom_Ctrl : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_NoneEgg;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_CreateingEgg;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_OpenEgg;
    [UnityEngine.SerializeField]
    private UILabel m_LabelRefreshTime;

    private TimeEggInfo m_EggInfo;
    private string m_Relaction = string.Empty;

    public void Init(TimeEggInfo eggInfo)
    {
        // The subscription on the previous egg is dropped before it is replaced, so an old egg
        // cannot keep calling into this panel.
        RemoveEvent();
        m_EggInfo = eggInfo;
        if (m_EggInfo != null)
        {
            // The love wording is used only when the player has a couple whose role id matches the
            // egg's; in every other case, including having no couple, the friend wording is used.
            if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == m_EggInfo.m_CoupleRoleID)
            {
                m_Relaction = SystemTips.GetTipsContent("TimeEgg_Love");
            }
            else
            {
                m_Relaction = SystemTips.GetTipsContent("TimeEgg_Friend");
            }
            if (m_EggInfo.m_EndTime > 0)
            {
                //蛋 倒计时状态
                m_NoneEgg.SetActive(false);
                m_CreateingEgg.SetActive(true);
                m_OpenEgg.SetActive(false);
                RefreshTime(m_EggInfo.m_EndTime);
            }
            else
            {
                //蛋 开启状态
                m_NoneEgg.SetActive(false);
                m_CreateingEgg.SetActive(false);
                m_OpenEgg.SetActive(true);
            }
        }
        else
        {
            //无蛋
            m_NoneEgg.SetActive(true);
            m_CreateingEgg.SetActive(false);
            m_OpenEgg.SetActive(false);
        }
        // Init runs again from RefreshTime when the countdown ends. Each run drops the previous
        // subscription first, so OnDisable has only one subscription to remove.
        AddEvent(); 
    }

    private void OnDisable()
    {
        RemoveEvent();
        m_EggInfo = null;
    }

    #region Event
    private void AddEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish += RefreshTime;
        }
    }

    private void RemoveEvent()
    {
        if (m_EggInfo != null)
        {
            m_EggInfo.OnFinish -= RefreshTime;
        }
    }

    private void RefreshTime(float time)
    {
        if (time > 0)
        {
            // The tip takes three arguments: an empty first one, the formatted countdown and the
            // relation word.
            m_LabelRefreshTime.text = SystemTips.GetTipsContent("TimeEgg_WaitOpenEggTips", new string[] { string.Empty, GetCdTime(time), m_Relaction });
        }
        else
        {
            Init(m_EggInfo);
        }
    }

    private string GetCdTime(float times)
    {
        string retval = string.Empty;
        if (times > 0)
        {
            GameTime gt = new GameTime(times);
            // Days fold into the hour field: Day 1, Hour 2, Minute 3, Second 4 gives "26:03:04".
            // Under an hour only minutes and seconds show, for example "05:07". Non-positive input
            // returns an empty string.
            if (gt.Hour > 0 || gt.Day > 0)
            {
                retval = (gt.Hour + gt.Day * 24).ToString("D2") + ":" + gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
            }
            else
            {
                retval = gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
            }
        }
        return retval;
    }
    #endregion Event
}
