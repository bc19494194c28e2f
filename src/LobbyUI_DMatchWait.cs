/*
 * Shows elapsed match-wait time as two-digit minutes and seconds while the object is active. After
 * 300 seconds it cancels the match request for the stored room type and shows a timeout tip.
 * Cancelling resets the timer and labels, then hides the panel.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using UnityEngine;

/// <summary>
/// 等待界面
/// </summary>
public class LobbyUI_DMatchWait : MonoBehaviour 
{
    [SerializeField]
    LobbyUI_Ctrl m_LobbyMgr = null;

    [SerializeField]
    UILabel m_NameLabel = null;
    
    [SerializeField]
    UILabel m_MinuteLabel = null;

    [SerializeField]
    UILabel m_SecondLabel = null;

    /// <summary>
    /// 等待推荐时间
    /// </summary>
    float m_fWaitTime;

    /// <summary>
    /// 保存当前申请的房间类型
    /// </summary>
    LobbyRoomType m_RoomType = LobbyRoomType.None;

    // 用于计算时间控件
    int mInaccurateTime;
    int mMinute;
    int mSecond;

    void Update()
    {
        // For example, 125.7 accumulated seconds truncates to 125, which displays as "02" and
        // "05".
        m_fWaitTime += Time.deltaTime;

        mInaccurateTime = (int)m_fWaitTime;

        mMinute = mInaccurateTime / 60;
        mSecond = mInaccurateTime % 60;

        m_MinuteLabel.text = mMinute.ToString("D2");
        m_SecondLabel.text = mSecond.ToString("D2");

        // 设置超时操作
        if(m_fWaitTime > 300)
        {
            OnCancelClick();
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("MatchWait_TimeOut"));
        }
    }

    void OnCancelClick()
    {
        // The room type comes from SetChoosedInfo and is None if that was never called.
        m_LobbyMgr.RequestCancelMatch(m_RoomType);
        m_fWaitTime = 0;
        m_MinuteLabel.text = "00";
        m_SecondLabel.text = "00";

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置选中的模式名称与房间类型
    /// </summary>
    /// <param name="modeName">模式名称</param>
    /// <param name="roomType">房间类型</param>
    public void SetChoosedInfo(string modeName, LobbyRoomType roomType)
    {
        m_RoomType = roomType;

        m_NameLabel.text = modeName;
    }
}
