/*
 * Runs the lantern zone window. On show it reads the zone parameters passed with the window, then
 * fills the zone name and stage page list. It then either plays the stage effect or, for a pushed
 * entry, requests the chosen stage at once. RequestStageInfo asks for the stage-start story when
 * the stage has one, and otherwise for the stage details. A failed StageStart story falls back to
 * the details request, and receiving the details opens the stage info window. All requests read
 * the chosen stage, current zone and main-plot flag from the shared LanternData.
 */
using UnityEngine;

using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

public class LanternZoneUI_Control : UIWnd
{
    #region Prop
    public override UIFlag UIID { get { return UIFlag.ui_lanternzone; } }
    #endregion

    #region Ivars
    [SerializeField]
    private UILabel m_ZoneName;

    [SerializeField]
    private LanternZone_StagePageList m_StagePageList;

    [SerializeField]
    private GameObject m_MainContetn;

    private LanternZoneWndParam m_WndParam;
    #endregion

    #region Interface
    public override void OnShowWnd(WndData wndData)
    {
        m_MainContetn.SetActive(false);
        // Without extra data the main content stays hidden, and the window is only marked ready.
        if (wndData != null && wndData.ExData != null)
        {
            m_WndParam = (LanternZoneWndParam)wndData.ExData;
            m_MainContetn.SetActive(true);

            InitZoneInfo();
        }
        else
        {
            this.ReadyShow = true;
        }
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    #endregion

    #region Interface
    private void Start()
    {
        // Registered in Start rather than OnShowWnd, so showing the window again does not add the
        // handlers twice.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfoFail, OnGetZoneStageInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
    }

    public void RequestStageInfo()
    {
        // The stage index comes from LanternData.m_ChoosedStage, so callers set it first, as
        // InitZoneInfo does for pushed entries. An unknown index sends nothing.
        LanternZoneStageBriefInfo stageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
        if (stageInfo != null)
        {
            if (stageInfo.m_HasStory)
            {
                GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
                // The story type StageStart must match the check in OnGetLanternStoryFail, or the
                // fallback never runs.
                msg.m_StoryType = (int)LanternStroyType.StageStart;
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                // With no current zone, the zone id keeps its default value.
                if (LanternData.m_CurZoneInfo != null)
                {
                    msg.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                msg.m_StageID = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
            }
            else
            {
                GameMsg_C2S_RequestZoneStageInfo msg = new GameMsg_C2S_RequestZoneStageInfo();
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                if (LanternData.m_CurZoneInfo != null)
                {
                    msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
            }
        }
    }

    private void InitZoneInfo()
    {
        if (m_WndParam != null)
        {
            if (LanternData.m_CurZoneInfo != null)
            {
                m_ZoneName.text = LanternData.m_CurZoneInfo.m_ZoneName;
            }

            m_StagePageList.InitStagePageList(m_WndParam.m_CurStage, m_WndParam);

            // Types 1 and 2 pass the star count, current stage, next stage and auto-start flag to
            // ShowStageEffect. Type 3 selects the stage and requests it directly. Any other value
            // only builds the list.
            if (m_WndParam.m_EnterZoneType == 1 || m_WndParam.m_EnterZoneType == 2)
            {
                m_StagePageList.ShowStageEffect(m_WndParam.m_StarCount, m_WndParam.m_CurStage, m_WndParam.m_NextStage, m_WndParam.m_AutoStart);
            }
            else if (m_WndParam.m_EnterZoneType == 3) //推送类型先请求副本信息
            {
                LanternData.m_ChoosedStage = m_WndParam.m_CurStage;
                RequestStageInfo();
            }
        }
        else
        {
            UnityEngine.Debug.Log("Init Zone Info Error: m_WndParam is null");
        }

        // ReadyShow is set on every path, including the one where the parameters are null.
        this.ReadyShow = true;
    }
    private void OnClickReturnBtn()
    {
        // The backgrounds are released and the shared current stage and zone are cleared before
        // the window closes.
        m_StagePageList.ReleaseBackgrounds();
        LanternData.m_CurStageInfo = null;
        LanternData.m_CurZoneInfo = null;
        UIMgr.CloseUI(this);
    }

    private void OnGetZoneStageInfo(GameMsgBase msg)
    {
        UIMgr.ShowUISync(UIFlag.ui_lantern_stage_info, UIID);
    }

    private void OnGetZoneStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendZoneStageInfoFail failMsg = msg as GameMsg_S2C_SendZoneStageInfoFail;
        if (failMsg != null)
        {
            string strInfo = SystemTips.GetTipsContent(failMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strInfo);
        }
    }

    private void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail failMsg = msg as GameMsg_S2C_RequestLanternStoryFail;
        // Only a failed StageStart story falls back to the stage-details request, so such a stage
        // can still be opened. Failures for other story types are ignored here.
        if (failMsg != null && failMsg.m_StoryType == (int)LanternStroyType.StageStart)
        {
            GameMsg_C2S_RequestZoneStageInfo msg2 = new GameMsg_C2S_RequestZoneStageInfo();
            msg2.m_IsMainStage = LanternData.m_IsChooseMainPlot;
            if (LanternData.m_CurZoneInfo != null)
            {
                msg2.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
            }
            msg2.m_StageIndex = LanternData.m_ChoosedStage;
            NetworkMgr.SendMsg(msg2);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
        }
    }

    private void OnEnterStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageFail failMsg = msg as GameMsg_S2C_EnterStageFail;
        // Error type 11 shows no tip; every other failure shows its mapped text.
        if (failMsg != null && failMsg.m_ErrorType != 11)
        {
            string strInfo = SystemTips.GetTipsContent(failMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strInfo);
        }
    }
    #endregion
}
