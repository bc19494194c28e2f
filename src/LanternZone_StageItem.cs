/*
 * Shows one stage button on a zone page. InitStageInfo sets the name, lock state, stars and
 * position from the brief stage info. A newly unlocked stage starts disabled until ActivateStage
 * enables it. Stars for the stage just played start hidden, so ShowStar can animate them through
 * the PlayMaker FSM or report back to the page list at once. Clicks forward the stage index to the
 * page list.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;

public class LanternZone_StageItem : DragpanelItem
{
    #region Prop
    public byte StageIndex
    {
        get
        {
            return m_StageIndex;
        }
    }
    #endregion

    #region Ivars
    [SerializeField]
    private UIImageButton m_StageBtn;

    [SerializeField]
    private UILabel m_LabelStageName;

    [SerializeField]
    private UISprite[] m_Stars;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    private byte m_StageIndex;

    private byte m_ShowStar;

    private LanternZone_StagePageList m_Control;
    #endregion

    #region Interface
    /// <summary>
    /// 初始化信息栏
    /// </summary>
    /// <param name="info">当前信息数据</param>
    /// <param name="control"></param>
    /// <param name="param"></param>
    public void InitStageInfo(LanternZoneStageBriefInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        if (info == null)
        {
            UnityEngine.Debug.Log("Init Stage Info Error: info is null");
            return;
        }

        m_Control = control;
        m_StageIndex = info.m_StageIndex;

        m_LabelStageName.text = info.m_StageName;

        for (int i = 0, count = m_Stars.Length; i < count; ++i)
        {
            UISprite star = m_Stars[i];
            if (star != null)
            {
                star.gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.Debug.LogError("LanternZone_StageItem InitStageInfo failed.UISprite can not be null.");
            }
        }

        if (info.m_IsActived)
        {
            m_LabelStageName.gameObject.SetActive(true);

            // A stage matching m_NewActivedStage is disabled only when window parameters exist;
            // ActivateStage later enables it.
            if (param != null && LanternData.m_NewActivedStage == info.m_StageIndex)//新解锁的副本
            {
                m_StageBtn.isEnabled = false;
            }
            else
            {
                m_StageBtn.isEnabled = true;
            }

            // The just-played stage draws no stars when play moved to another stage and its stored
            // stars do not exceed the result's count, leaving them for the effect. Otherwise
            // stored stars are drawn, but only in the main plot.
            if (param != null && param.m_CurStage == info.m_StageIndex && param.m_CurStage != param.m_NextStage && info.m_StarGained <= param.m_StarCount)
            {
                m_ShowStar = 0;
            }
            else
            {
                m_ShowStar = 0;
                if (LanternData.m_IsChooseMainPlot)
                {
                    // m_ShowStar counts the drawn stars so that ShowStar can tell whether the
                    // count grew.
                    for (int i = 0; i < info.m_StarGained; ++i)
                    {
                        m_Stars[i].gameObject.SetActive(true);
                        m_ShowStar++;
                    }
                }
            }
        }
        else
        {
            m_StageBtn.isEnabled = false;
            m_LabelStageName.gameObject.SetActive(false);
        }

        transform.localPosition = new Vector3(info.m_Pos_x, info.m_Pos_y, 0f);
    }

    public void ShowStar(byte count)
    {
        // Only a larger count in the main plot is animated; with 2 drawn, passing 3 plays the FSM
        // and passing 2 finishes at once.
        if (count > m_ShowStar && LanternData.m_IsChooseMainPlot)
        {
            HutongGames.PlayMaker.FsmInt star = m_FSM.FsmVariables.GetFsmInt("StarCount");
            star.Value = count;
            m_FSM.SendEvent("ShowStar");
        }
        else
        {
            FinishShowStar();
        }
    }

    public void ActivateStage(bool autoStart)
    {
        m_StageBtn.isEnabled = true;
        m_LabelStageName.gameObject.SetActive(true);
        // Clearing the shared new-stage marker stops later InitStageInfo calls from disabling this
        // stage again.
        LanternData.m_NewActivedStage = 0;
        if (autoStart && m_Control != null)
        {
            m_Control.RequestStageInfo();
        }
    }

    private void FinishShowStar()
    {
        if (m_Control != null)
        {
            m_Control.FinishShowStar();
        }
    }

    /// <summary>
    /// 切换副本事件
    /// </summary>
    private void OnClickStageBtn()
    {
        if (m_Control != null)
        {
            m_Control.ClickStageItem(m_StageIndex, "RequestStageInfo");
        }
    }
    #endregion
}
