/*
 * Drives the main catwalk window from the shared CatWalkData state. It fills the title, style,
 * season and round labels, and sets the main button's text, the info text and whether the button
 * is enabled from the current time stage. It also switches among the rule, schedule, rank and
 * reward tab panels, closing every open panel before opening another. Stage-info and fight-end
 * network messages re-run the stage refresh and re-enable the button, and a fight end also lights
 * the history marker. The messenger listener added in OnShowWnd is removed in OnHideWnd, so each
 * show must be paired with a hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// 猫步主界面功能控制
/// </summary>
public class CatWalkMainUI_Control : UIWnd
{
    #region Member

    // 取规则之外，取UI对象
    [SerializeField]
    private CatWalkMainUI_Rule m_tabRule;

    [SerializeField]
    private CatWalkMainUI_Schedule m_tabSchedule;

    [SerializeField]
    private CatWalkMainUI_Rank m_tabRank;

    [SerializeField]
    private CatWalkMainUI_Reward m_tabReward;

    /// <summary>
    /// Marker on the schedule button: hidden at Start and when the schedule tab opens, shown when a
    /// fight-end notice arrives.
    /// </summary>
    [SerializeField]
    private GameObject m_objHistoryMsgPoint;

    /// <summary>
    /// Marker on the reward button: shown on each window show while CatWalkRewardData.RewardCount
    /// is above zero, hidden when the reward tab opens.
    /// </summary>
    [SerializeField]
    private GameObject m_objRewardMsgPoint;

    // 战况信息
    [SerializeField]
    private UILabel m_txtInfo;

    /// <summary>
    /// Background of the info label; OnTimeStageChange stretches its x scale to fit the current
    /// info text.
    /// </summary>
    [SerializeField]
    private UISprite m_picInfoBG;

    // 主按钮
    [SerializeField]
    private UIImageButton m_btnMain;

    // 按钮文字
    [SerializeField]
    private UILabel m_txtBtn;

    // 称号
    [SerializeField]
    private UILabel m_txtTitle;

    // 风格
    [SerializeField]
    private UISprite m_picStyle;

    // 届 [0]X[1]
    [SerializeField]
    private UINumLabel m_txtSeason;

    // 回合 [0]
    [SerializeField]
    private UILabel m_txtPeriod;

    #endregion

    #region Property

    /// <summary>
    /// Identifies this window as ui_catwalkmain to the UIWnd base class.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_catwalkmain;
        }
    }

    #endregion

    #region Event Function

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        // Starts hidden, so the marker appears only after a fight-end notice reaches
        // OnCatWalkBattleEndResult.
        m_objHistoryMsgPoint.SetActive(false);

        // The schedule tab is initialised once here; later openings only call RefreshSchedule on
        // it.
        m_tabSchedule.InitSchedule();

        // Both the stage-info reply and the fight-end notice re-run the stage refresh and
        // re-enable the main button.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, OnMsgCatWalkRefreshState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyFightEnd, OnMsgCatWalkRefreshState);

        // The fight-end message type is also registered to a second handler, which shows the
        // history marker.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyFightEnd, OnCatWalkBattleEndResult);
    }

    #endregion

    #region Show/ Hide

    /// <summary>
    /// 界面显示回调
    /// </summary>
    public override void OnShowWnd(WndData wndData = null)
    {
        // Closes any tab left open from an earlier showing, so the window reopens on its main
        // view.
        ReleaseLastTabPage();

        if (m_objRewardMsgPoint != null)
        {
            if (CatWalkRewardData.RewardCount > 0)
            {
                m_objRewardMsgPoint.SetActive(true);
            }
            else
            {
                m_objRewardMsgPoint.SetActive(false);
            }
        }

        // A None stage means there is no catwalk data yet, so placeholders are shown and the style
        // sprite is hidden.
        if (CatWalkData.TimeStage == CatWalkTimeStage.None)
        {
            m_txtTitle.text = "--";
            m_picStyle.gameObject.SetActive(false);

            m_txtSeason.SetNumValue(-1);
            m_txtPeriod.text = "--";
        }
        else
        {
            m_txtTitle.text = CatWalkData.StrTitle;
            // The sprite name is "titai_" followed by the ToString text of ClothType.
            m_picStyle.spriteName = "titai_" + CatWalkData.ClothType.ToString();
            m_picStyle.gameObject.SetActive(true);

            m_txtSeason.SetNumValue(CatWalkData.Season);
            m_txtPeriod.text = System.Convert.ToString(CatWalkData.Period);
        }

        // Applies the current stage to the button and the info text before the window is shown.
        OnTimeStageChange();

        // Paired with the RemoveListener call in OnHideWnd; the listener only lives while the
        // window is shown.
        Messenger.AddListener("CATWALK_WAIT_TIMESTAGE", OnMessengerWaitTimeStage);

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 界面隐藏回调
    /// </summary>
    public override void OnHideWnd()
    {
        Messenger.RemoveListener("CATWALK_WAIT_TIMESTAGE", OnMessengerWaitTimeStage);
        // The rule data is dropped on hide, so the rule tab must rebuild it through InitRule when
        // it is next opened.
        StaticData.CatWalkMgr.ReleaseRuleData();

        base.OnHideWnd();
    }

    /// <summary>
    /// 消息回调：等待阶段切换
    /// </summary>
    private void OnMessengerWaitTimeStage()
    {
        // The button is disabled while a stage change is awaited, except in BackstageNormal; the
        // next stage-info or fight-end message re-enables it.
        if (CatWalkData.TimeStage != CatWalkTimeStage.BackstageNormal)
        {
            m_btnMain.isEnabled = false;
        }
    }

    /// <summary>
    /// 消息回调-刷新当前的猫步状态和当前界面主按钮的状态
    /// </summary>
    private void OnMsgCatWalkRefreshState(GameMsgBase msg)
    {
        // 每次获取之后,都可以点击（防止因为掉线等原因导致之前请求消息没有接受)
        m_btnMain.isEnabled = true;

        OnTimeStageChange();
    }

    /// <summary>
    /// Works out the button text, the info text and the enabled flag in three steps: first a
    /// per-stage switch, then an override for groups that have not signed up, then it writes the
    /// results to the labels and resizes the info background.
    /// </summary>
    private void OnTimeStageChange()
    {
        // The switch branches assign only what they need; any value they leave unassigned stays at
        // these defaults.
        bool isEnable = true;
        string txtBtn = null;
        string txtInfo = null;

        switch (CatWalkData.TimeStage)
        {
            case CatWalkTimeStage.SigningUp:
                txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_SigningUp");
                // Leader and ViceLeader are treated as leaders who may sign up; every other
                // position only sees the member notice with the button disabled.
                if (MyDanceGroupData.m_MyPosition == (byte)PositionLev.Leader || MyDanceGroupData.m_MyPosition == (byte)PositionLev.ViceLeader)
                {
                    // 团长
                    isEnable = true;
                    // Turns the tick count of the next stage into a date. The first tips argument
                    // is empty, followed by month, day and a zero-padded hour:minute; for example,
                    // 5 March 09:07 gives "3", "5" and "09:07".
                    DateTime dataTime = new DateTime(CatWalkData.NextStageTimeTicks);
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_SignUpLeader", new string[] {string.Empty,dataTime.Month.ToString(),
                        dataTime.Day.ToString(),
                        dataTime.Hour.ToString("D2")+":"+dataTime.Minute.ToString("D2")});
                }
                else
                {
                    // 团员
                    isEnable = false;
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_SignUpMember");
                }
                break;
            case CatWalkTimeStage.BackstageNormal:
                // A group that has not signed up gets no assignment here; the range check after
                // the switch fills in its texts.
                if (CatWalkData.HasSignUp)
                {
                    txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_Backstage");
                    DateTime dataTime = new DateTime(CatWalkData.NextStageTimeTicks);
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_BackstageNormal", new string[] { string.Empty, dataTime.Month.ToString(),
                        dataTime.Day.ToString(),
                        dataTime.Hour.ToString("D2")+":"+dataTime.Minute.ToString("D2")});
                }
                break;
            case CatWalkTimeStage.BackstageLock:
                if (CatWalkData.HasSignUp)
                {
                    txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_Backstage");
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_BackstageLock");
                }
                break;
            case CatWalkTimeStage.PKing:
                if (CatWalkData.HasSignUp)
                {
                    txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_PKing");
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_PKing");
                }
                break;
            case CatWalkTimeStage.BackstagePhoto:
                if (CatWalkData.HasSignUp)
                {
                    txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_Backstage");
                    txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_Photo");
                }
                break;
            // Placeholder texts, and the button stays disabled.
            case CatWalkTimeStage.None:
                txtBtn = "--";
                txtInfo = "--";
                isEnable = false;
                break;
            // Any other stage value shows the not-ready texts with the button disabled.
            default:
                txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_None");
                txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_Readying");
                isEnable = false;
                break;
        }

        // Relies on the numeric order of CatWalkTimeStage. For any stage strictly between
        // SigningUp and BackstagePhoto, a group that has not signed up gets the not-signed-up
        // texts and a disabled button, replacing what the switch chose.
        if (CatWalkData.TimeStage > CatWalkTimeStage.SigningUp && CatWalkData.TimeStage < CatWalkTimeStage.BackstagePhoto
            && !CatWalkData.HasSignUp)
        {
            txtBtn = SystemTips.GetTipsContent("CatWalkMainBtn_NotSignUp");
            txtInfo = SystemTips.GetTipsContent("CatWalkMainInfo_NotSignUp");
            isEnable = false;
        }

        m_txtInfo.text = txtInfo;
        // The label's relative width times its x scale gives the text width in the background's
        // units. For example, a relativeSize.x of 10 at scale 22 gives 220, so the background's x
        // scale becomes 240.
        Vector2 txtSize = m_txtInfo.relativeSize;
        float picLengthX = txtSize.x * m_txtInfo.transform.localScale.x;
        Vector3 localScale = m_picInfoBG.transform.localScale;
        // 20是美术所需的（文字不贴墙）
        localScale.x = picLengthX + 20;
        m_picInfoBG.transform.localScale = localScale;

        m_txtBtn.text = txtBtn;
        // This is the only place that enables the button from the stage; OnMsgCatWalkRefreshState
        // sets it to true just before calling this method.
        m_btnMain.isEnabled = isEnable;
    }

    #endregion

    #region Callback

    /// <summary>
    /// 确定报名
    /// </summary>
    private void TipBoxCallBack_SureSignUp()
    {
        // The group's owned resources A, B and C are paired by index with the sign-up costs in the
        // next list.
        List<uint> listMyGroupRes = new List<uint>()
        {
            MyDanceGroupData.m_MyGroupInfo.m_nResA,
            MyDanceGroupData.m_MyGroupInfo.m_nResB,
            MyDanceGroupData.m_MyGroupInfo.m_nResC
        };

        List<uint> listSignCostRes = new List<uint>()
        {
            CatWalkData.SignUpResA,
            CatWalkData.SignUpResB,
            CatWalkData.SignUpResC
        };

        bool isEnough = true;
        // Any single shortfall blocks sign-up. For example, owned {100, 50, 30} against costs {80,
        // 60, 10} fails on B.
        for (int i = 0; i < listMyGroupRes.Count; i += 1)
        {
            if (listMyGroupRes[i] < listSignCostRes[i])
            {
                isEnough = false;
            }
        }

        if (isEnough)
        {
            // 直接报名
            GameMsg_C2S_TShow_SignUp msg = new GameMsg_C2S_TShow_SignUp();
            // The sign-up request is sent, and then the client waits for its reply message.
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_SignUpRes);
        }
        else
        {
            // 报名花费大于团拥有
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkMain_SignUpNoEnoughRes"), null);
        }
    }

    #region UI Callback

    /// <summary>
    /// 猫步按钮点击回调
    /// </summary>
    private void OnClickMainBtn()
    {
        // Only the stages listed below react to a click; in every other stage the click does
        // nothing.
        switch (CatWalkData.TimeStage)
        {
            case CatWalkTimeStage.SigningUp:
                // 提醒报名花费资源
                string strUnit = SystemTips.GetTipsContent("CatWalkMain_Unit");
                // Builds the confirmation text: an opening phrase, then each resource label with
                // its cost wrapped in the NGUI colour tags "[FFE052]" and "[-]" plus the unit,
                // separated by commas, then a closing phrase.
                string strContent = string.Concat(SystemTips.GetTipsContent("CatWalkMain_SignUpEnoughRes1"),
                                                 SystemTips.GetTipsContent("CatWalkMain_SignUpResA"), "[FFE052]", CatWalkData.SignUpResA, "[-]",strUnit,",",
                                                 SystemTips.GetTipsContent("CatWalkMain_SignUpResB"), "[FFE052]", CatWalkData.SignUpResB, "[-]",strUnit, ",",
                                                 SystemTips.GetTipsContent("CatWalkMain_SignUpResC"), "[FFE052]", CatWalkData.SignUpResC, "[-]",strUnit,
                                                 SystemTips.GetTipsContent("CatWalkMain_SignUpEnoughRes2"));
                // Choosing Yes runs TipBoxCallBack_SureSignUp, which checks the group's resources
                // before sending the request.
                TipsBoxControl.ShowYesNoTipsBox(strContent, TipBoxCallBack_SureSignUp, null);

                break;
            // The three backstage stages send the same enter request and wait for any of three
            // replies: the player entering, a room-entry failure or a backroom-entry failure.
            case CatWalkTimeStage.BackstageNormal:
            case CatWalkTimeStage.BackstageLock:
            case CatWalkTimeStage.BackstagePhoto:
                // 进入后台
                GameMsg_C2S_TShow_EnterBackroom msgBackstage = new GameMsg_C2S_TShow_EnterBackroom();
                NetworkMgr.SendMsg(msgBackstage);
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, GameMsgType.MSG_S2C_GroupAmuse_EnterRoomFail, GameMsgType.MSG_S2C_TShow_EnterBackroomFail });
                break;
            // During PKing, the join-waiting flag is set before the enter request is sent, and no
            // reply wait is started here.
            case CatWalkTimeStage.PKing:
                // 设置等待中
                CatWalkBattleData.IsInJoinWaitting = true;

                // 进入后台
                GameMsg_C2S_TShow_EnterBackroom msg = new GameMsg_C2S_TShow_EnterBackroom();
                NetworkMgr.SendMsg(msg);
                break;
        }
    }

    /// <summary>
    /// 关闭tab界面回调
    /// </summary>
    private void OnClickCloseDialog()
    {
        ReleaseLastTabPage();
    }

    /// <summary>
    /// 规则按钮点击回调
    /// </summary>
    private void OnClickRuleBtn()
    {
        // Each tab button toggles its panel. If the panel is closed, all other panels are released
        // and this one is opened and initialised; if it is open, the click closes it.
        if (m_tabRule != null)
        {
            if (!m_tabRule.gameObject.activeSelf)
            {
                ReleaseLastTabPage();
                m_tabRule.gameObject.SetActive(true);
                m_tabRule.InitRule();
            }
            else
            {
                ReleaseLastTabPage();
            }
        }
    }

    /// <summary>
    /// 赛程按钮点击回调
    /// </summary>
    private void OnClickScheduleBtn()
    {
        if (m_tabSchedule != null)
        {
            if (!m_tabSchedule.gameObject.activeSelf)
            {
                // Opening the schedule clears the history marker that fight-end notices turn on.
                if (m_objHistoryMsgPoint != null)
                {
                    m_objHistoryMsgPoint.SetActive(false);
                }

                ReleaseLastTabPage();
                m_tabSchedule.gameObject.SetActive(true);
                // Uses RefreshSchedule rather than an init call, because InitSchedule already ran
                // in Start.
                m_tabSchedule.RefreshSchedule();
            }
            else
            {
                ReleaseLastTabPage();
            }
        }
    }

    /// <summary>
    /// 排行按钮点击回调
    /// </summary>
    private void OnClickRankBtn()
    {
        if (m_tabRank != null)
        {
            if (!m_tabRank.gameObject.activeSelf)
            {
                ReleaseLastTabPage();
                m_tabRank.gameObject.SetActive(true);
                m_tabRank.InitRank();
            }
            else
            {
                ReleaseLastTabPage();
            }
        }
    }

    /// <summary>
    /// 奖励按钮点击回调
    /// </summary>
    private void OnClickRewardBtn()
    {
        if (m_tabReward != null)
        {
            if (!m_tabReward.gameObject.activeSelf)
            {
                // Opening the reward tab clears the reward marker set in OnShowWnd.
                if (m_objRewardMsgPoint != null)
                {
                    m_objRewardMsgPoint.SetActive(false);
                }

                ReleaseLastTabPage();
                m_tabReward.gameObject.SetActive(true);
                m_tabReward.InitReward();
            }
            else
            {
                ReleaseLastTabPage();
            }
        }
    }

    /// <summary>
    /// 清理上次打开过的tab页面
    /// </summary>
    private void ReleaseLastTabPage()
    {
        // Each active tab has Release called before it is deactivated; tabs that are unassigned or
        // already hidden are skipped, so the method is harmless when nothing is open.
        if (m_tabRule != null && m_tabRule.gameObject.activeSelf)
        {
            m_tabRule.Release();
            m_tabRule.gameObject.SetActive(false);
        }

        if (m_tabSchedule != null && m_tabSchedule.gameObject.activeSelf)
        {
            m_tabSchedule.Release();
            m_tabSchedule.gameObject.SetActive(false);
        }

        if (m_tabRank != null && m_tabRank.gameObject.activeSelf)
        {
            m_tabRank.Release();
            m_tabRank.gameObject.SetActive(false);
        }

        if (m_tabReward != null && m_tabReward.gameObject.activeSelf)
        {
            m_tabReward.Release();
            m_tabReward.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void OnClickClose()
    {
        // Closes any open tab and clears the catwalk, rank and reward data before switching the
        // scene back to the world view.
        ReleaseLastTabPage();

        // 退出时设置当前场景为世界
        CatWalkData.ReleaseCatWalkData();
        CatWalkRankData.ReleaseRankData();
        CatWalkRewardData.ReleaseRewardInfo();

        BackToWorldData backData = new BackToWorldData();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backData));
    }

    /// <summary>
    /// 猫步战斗结果通知
    /// </summary>
    private void OnCatWalkBattleEndResult(GameMsgBase msg)
    {
        // Shows the history marker so the player sees that a new result is waiting on the schedule
        // tab.
        if (m_objHistoryMsgPoint != null)
        {
            m_objHistoryMsgPoint.SetActive(true);
        }
    }

    #endregion

    #endregion
}
