/*
 * Shows a dance group's dismiss countdown and swaps between the dismiss and cancel buttons.
 * InitDismiss compares the shared last-dismiss and last-cancel values in MyDanceGroupData to pick
 * one state. It shows the matching countdown and sets m_IsDismiss or m_IsCancelDismiss. Update
 * then rebuilds the countdown text every frame while a flag is set. Button clicks only forward
 * requests to m_Control.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class MyDanceGroupUI_Manage_Dismiss : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control;
    [SerializeField]
    private UIImageButton m_DismissBtn;
    [SerializeField]
    private UIImageButton m_CancelBtn;
    [SerializeField]
    private UILabel m_TimeCount;

    /// <summary>
    /// While true, Update redraws the dismiss countdown; it is cleared once the stored dismiss
    /// value reaches 604800.
    /// </summary>
    private bool m_IsDismiss = false;
    private bool m_IsCancelDismiss;

    /// <summary>
    /// Shared by every CountTime call, which overwrites it through UpdateTime.
    /// </summary>
    private GameTime kGT = new GameTime(); 

    public void InitDismiss()
    {
        // Starts from the idle state: dismiss button enabled, cancel hidden, no countdown; the
        // branches below override it.
        m_TimeCount.text = string.Empty;
        m_DismissBtn.gameObject.SetActive(true);
        m_DismissBtn.isEnabled = true;
        m_CancelBtn.gameObject.SetActive(false);
        // Only args[1] is filled; the tip text gets the countdown in that slot.
        string[] args = new string[2];
        // The smaller stored value decides the branch; a tie takes the dismiss branch.
        if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime <= MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime)
        {
            if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800)
            {
                // Example: a stored value of 600000 leaves 4800 to format.
                args[1] = CountTime((int)(604800 - MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime));
                m_TimeCount.text = SystemTips.GetTipsContent("DanceGroup_DismissTimeCount", args);
                m_DismissBtn.gameObject.SetActive(false);
                m_CancelBtn.gameObject.SetActive(true);
                m_IsDismiss = true;
                m_IsCancelDismiss = false;
            }
            // Setting the other value to float.MaxValue keeps it above every threshold, so the
            // cancel countdown in Update cannot start and the next InitDismiss takes this branch
            // again.
            MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime = float.MaxValue;
        }
        else
        {
            if (MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400)
            {
                args[1] = CountTime((int)(86400 - MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime));
                m_TimeCount.text = SystemTips.GetTipsContent("DanceGroup_DismissTimeCdCount", args);
                m_DismissBtn.gameObject.SetActive(true);
                // During the cooldown the dismiss button stays visible but cannot be pressed.
                m_DismissBtn.isEnabled = false;
                m_CancelBtn.gameObject.SetActive(false);
                m_IsDismiss = false;
                m_IsCancelDismiss = true;
            }
            // Mirrors the branch above for the dismiss value.
            MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime = float.MaxValue;
        }
    }

    void Update()
    {
        if (m_IsDismiss)
        {
            if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800)
            {
                string[] args = new string[2];
                args[1] = CountTime((int)(604800 - MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime));
                m_TimeCount.text = SystemTips.GetTipsContent("DanceGroup_DismissTimeCount", args);
            }
            else
            {
                // Only the flag is cleared; the label and buttons keep their last state.
                m_IsDismiss = false;
            }
        }
        if (m_IsCancelDismiss)
        {
            if (MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400)
            {
                string[] args = new string[2];
                args[1] = CountTime((int)(86400 - MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime));
                m_TimeCount.text = SystemTips.GetTipsContent("DanceGroup_DismissTimeCdCount", args);
            }
            else
            {
                // When the cooldown ends, this restores the idle state set at the top of
                // InitDismiss.
                m_TimeCount.text = string.Empty;
                m_DismissBtn.gameObject.SetActive(true);
                m_DismissBtn.isEnabled = true;
                m_CancelBtn.gameObject.SetActive(false);
                m_IsCancelDismiss = false;
            } 
        }
    }

    /// <summary>
    /// Builds the text from kGT's fields: day, hour and minute only when above zero, and seconds
    /// whenever they are non-negative. Example: Day 1, Hour 0, Minute 5, Second 3 gives the day
    /// part, the minute part and the second part, with no hour part.
    /// </summary>
    private string CountTime(int times)
    { 
        string retStr = string.Empty;
        kGT.UpdateTime(times);
        if (kGT.Day > 0)
        {
            retStr = retStr + kGT.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
        }
        if (kGT.Hour > 0)
        {
            retStr = retStr + kGT.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
        }
        if (kGT.Minute > 0)
        {
            retStr = retStr + kGT.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
        }
        if (kGT.Second >= 0)
        {
            retStr = retStr + kGT.Second.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
        }
        return retStr;
    }

    private void OnClickDismissBtn()
    {
        m_Control.RequestDismissGroup();
    }

    private void OnClickCancelBtn()
    {
        m_Control.RequestCancelDismissGroup();
    }
}
