/*
 * Shows a stage's details. InitStageInfo draws the song, mode, level, targets, earned stars,
 * rewards and sweep panel from LanternData.m_CurStageInfo, and adapts the main button to the
 * window that opened it. From the multi choose window the button sends a stage change, and only
 * the room host can use it. From any other window it asks to enter the stage when enough crystals
 * are held, and otherwise offers to open the crystal trade window. m_FromUI keeps the source for
 * the sweep refresh and the click handlers.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

public class LanternZone_StageInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel m_StageSong;

    [SerializeField]
    private UILabel m_StageMode;

    [SerializeField]
    private UILabel m_StageLevel;

    [SerializeField]
    private UILabel m_StageTarget;

    [SerializeField]
    private UISprite[] m_Stars;

    [SerializeField]
    private LanternZone_StageRewardList m_RewardList;

    [SerializeField]
    private LanternZone_StageSweep m_StageSweep;

    [SerializeField]
    private UIImageButton m_BtnNext;

    [SerializeField]
    private UILabel m_LabelNext;

    [SerializeField]
    private UILabel m_LabelSure;

    private UIFlag m_FromUI;

    public void InitStageInfo(UIFlag fromUI)
    {
        m_FromUI = fromUI;
        // m_FromUI is set even when there is no stage data, so later sweep refreshes use the new
        // source.
        if (LanternData.m_CurStageInfo == null)
        {
            UnityEngine.Debug.Log("Init Stage Info Error: CurStageInfo is null");
            return;
        }

        RefreshStageSweep();

        m_StageSong.text = LanternData.m_CurStageInfo.m_SongName;

        string modeStr = string.Empty;
        // Mode 0 shows the all-modes text; any other value is looked up as a model id, and an
        // unknown id leaves the label empty.
        if (LanternData.m_CurStageInfo.m_SongMode == 0)
        {
            modeStr = SystemTips.GetTipsContent("Room_ModeAll");
        }
        else
        {
            PrideLor.Client.Data.Model.CModelInfo modelInfo = ModelDataMgr.GetModelByID(LanternData.m_CurStageInfo.m_SongMode);
            if (modelInfo != null)
            {
                modeStr = modelInfo.m_strModelName;
            }
        }
        m_StageMode.text = modeStr;

        string levelStr = string.Empty;
        // Only levels 1 to 3 have a text; any other value leaves the label empty.
        if (LanternData.m_CurStageInfo.m_SongLevel == 1)
        {
            levelStr = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (LanternData.m_CurStageInfo.m_SongLevel == 2)
        {
            levelStr = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else if (LanternData.m_CurStageInfo.m_SongLevel == 3)
        {
            levelStr = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_StageLevel.text = levelStr;

        string targetStr = string.Empty;
        // Targets are joined by newlines with none trailing, so targets A and B give A, a newline,
        // then B.
        for (int i = 0; i < LanternData.m_CurStageInfo.m_TargetInfo.Count; ++i)
        {
            targetStr += LanternData.m_CurStageInfo.m_TargetInfo[i];
            if (i != LanternData.m_CurStageInfo.m_TargetInfo.Count - 1)
            {
                targetStr += "\n";
            }
        }
        m_StageTarget.text = targetStr;

        // All stars are hidden first, and then the first m_StarGained are shown. The second loop
        // indexes m_Stars directly, so m_StarGained must not exceed the array length.
        for (int i = 0, count = m_Stars.Length; i < count; ++i)
        {
            UISprite sprite = m_Stars[i];
            if (sprite != null)
            {
                sprite.gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
            }
        }
        for (int i = 0, count = LanternData.m_CurStageInfo.m_StarGained; i < count; ++i)
        {
            UISprite sprite = m_Stars[i];
            if (sprite != null)
            {
                sprite.gameObject.SetActive(true);
            }
            else
            {
                UnityEngine.Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
            }
        }

        m_RewardList.InitItemList(LanternData.m_CurStageInfo.m_RewardList, LanternData.m_CurStageInfo.m_PieceRewardList, LanternData.m_CurStageInfo.m_Money);

        if (m_BtnNext != null)
        {
            // Outside the multi choose window the button is always enabled; inside it, only the
            // room host can press it.
            m_BtnNext.isEnabled = (fromUI != UIFlag.ui_lantern_multi_choose || RoomData.IsHost);
        }

        // Exactly one label shows: Sure for multi choose, and Next for every other source.
        m_LabelNext.gameObject.SetActive(fromUI != UIFlag.ui_lantern_multi_choose);
        m_LabelSure.gameObject.SetActive(fromUI == UIFlag.ui_lantern_multi_choose);
    }

    public void RefreshStageSweep()
    {
        m_StageSweep.InitStageSweep(m_FromUI);
    }

    private void OnClickCloseBtn()
    {
        // The guide is told only when the panel closes during the single-choose guide step and was
        // opened from the zone window.
        if (m_FromUI == UIFlag.ui_lanternzone && LanternData.CurLanternGuideStep == LanternGuideStep.SingleChoose)
        {
            Messenger.Broadcast("LanternGuide_QuitStageInfo");
        }
        UIMgr.HideUI(UIFlag.ui_lantern_stage_info);
    }

    private void OnClickNextBtn()
    {
        if (m_FromUI == UIFlag.ui_lantern_multi_choose)
        {
            GameMsg_C2S_ChangeLanternStageInfo msg = new GameMsg_C2S_ChangeLanternStageInfo();
            // A missing stage or zone is only logged, and the message is still sent with that id
            // left at its default.
            if (LanternData.m_CurStageInfo != null)
            {
                msg.m_nStageID = LanternData.m_CurStageInfo.m_StageIndex;
            }
            else
            {
                UnityEngine.Debug.LogError("LanternZone_StageInfo.OnClickNextBtn LanternData.m_CurStageInfo can not be null");
            }
            if (LanternData.m_CurZoneInfo != null)
            {
                msg.m_nZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
            }
            else
            {
                UnityEngine.Debug.LogError("LanternZone_StageInfo.OnClickNextBtn LanternData.m_CurZoneInfo can not be null");
            }
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, GameMsgType.MSG_S2C_ChangeLanternStageInfoFail);
        }
        else
        {
            // Entering needs stage data and at least m_CrystalNeed crystals; with 5 needed, 5 held
            // sends the request and 4 shows the shortage tip. m_CurZoneInfo must be set on this
            // path because it is read directly.
            if (LanternData.m_CurStageInfo != null && LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
            {
                GameMsg_C2S_RequestEnterStage msg = new GameMsg_C2S_RequestEnterStage();
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail);
            }
            else
            {
                // Without stage data, the needed amount in the tip is empty.
                string str = string.Empty;
                if (LanternData.m_CurStageInfo != null)
                {
                    str = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
                }

                string strText = SystemTips.GetTipsContent("LanternCrystal_NotEnough", string.Empty, str);
                TipsBoxMgr.ShowYesNoTipsBox(strText, SystemTips.GetTipsContent("All_Buy"), BuyCrystal);
            }
        }
    }

    private void BuyCrystal(object ob)
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }
}
