/*
 * Window that shows a lantern stage's details and the results of sweeping it. OnShowWnd reads
 * which window opened it, hides the sweep panel, initialises the stage info and may show the
 * follow-me guide. Start registers four network handlers. A sweep success shows the reward panel
 * and refreshes the stage, and a sweep failure shows a tip keyed by its error code. A stage-change
 * success closes the window, while a stage-change failure closes it only for the Climax state.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class LanternStageInfoCtrl : UIWnd
{
    [SerializeField]
    private LanternZone_StageInfo m_StageInfo = null;

    [SerializeField]
    private LanternZone_SweepReward m_SweepReward = null;

    [SerializeField]
    private FunctionGuideDock m_LanternGuideStartStage;
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get { return PrideLor.Client.Common.UIFlag.ui_lantern_stage_info; }
    }

    public override void  OnShowWnd(WndData wndData)
    {
        UIFlag fromFlag = UIFlag.none;
        if (wndData != null)
        {
            // The double cast unboxes ExData as an int before converting it to a UIFlag. A
            // different boxed type would throw InvalidCastException.
            fromFlag = (UIFlag)(int)wndData.ExData;
        }
        m_SweepReward.FromUI = fromFlag;
        // The sweep panel stays hidden until a sweep success message turns it on.
        m_SweepReward.gameObject.SetActive(false);
        m_StageInfo.InitStageInfo(fromFlag);
        // The guide is skipped when the window was opened from the multi-choose screen, even
        // during the SingleChoose step.
        if (fromFlag != UIFlag.ui_lantern_multi_choose)
        {
            if(LanternData.CurLanternGuideStep == LanternGuideStep.SingleChoose)
            {
                m_LanternGuideStartStage.ShowGuide(SystemTips.GetTipsContent("LanternGuide_FollowMe"), false,null,null);
            }
        }
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnQuickFinishParcloseSucess);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseFail, OnQuickFinishParcloseFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, OnChangeLanternStageInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail, OnChangeLanternStageFail);
    }

    private void OnQuickFinishParcloseSucess(GameMsgBase msg)
    {
        GameMsg_S2C_QuickFinishParcloseSuc sucMsg = msg as GameMsg_S2C_QuickFinishParcloseSuc;
        if (sucMsg != null)
        {
            m_SweepReward.gameObject.SetActive(true);
            m_SweepReward.RefreshRewardList(sucMsg);
            m_StageInfo.RefreshStageSweep();
        }
    }

    private void OnQuickFinishParcloseFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuickFinishParcloseFail failMsg = msg as GameMsg_S2C_QuickFinishParcloseFail;
        if(failMsg != null)
        {
            // The tip key is the prefix plus the numeric error code. For example, error 3 reads
            // "LanternZone_SweepError3".
            string tipContet = SystemTips.GetTipsContent("LanternZone_SweepError" + failMsg.m_nError);
            TipsBoxMgr.ShowOKTipsBox(tipContet);
        }
    }

    private void OnChangeLanternStageInfoSuc(GameMsgBase Msg)
    {
        UIMgr.HideUI(UIID);
    }

    private void OnChangeLanternStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeLanternStageInfoFail failMsg = msg as GameMsg_S2C_ChangeLanternStageInfoFail;
        if (failMsg != null)
        {
            // Failures of any other error type leave the window open with no feedback here.
            if (failMsg.m_nErrorType == (int)LanternStageState.Climax)
            {
                UIMgr.HideUI(UIID);
            }
        }
    }
}
