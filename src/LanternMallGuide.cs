/*
 * Walks the lantern mall tutorial through LanternMallGuideStep values, each mapped to a guide dock
 * set in the inspector. OnGuideContinue acts only while LanternData.IsLanternMallGuide is set. It
 * builds the step-to-dock dictionary on first use, reports finished lantern steps to LanternData,
 * moves to the next mall step and shows its dock. Public entry points let callers finish a step by
 * step value or by the arrow's transform, and bind an arrow target to a step. Callers can also
 * re-show the item and exchange hints, or rewind progress through CheckFinish while the lantern
 * step is MallExchange.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class LanternMallGuide : MonoBehaviour,IFunctionHandler
{
    /// <summary>
    /// Serializable step-and-dock pair, so the mapping can be edited as an inspector array.
    /// </summary>
    [Serializable]
    private class LanternMallGuideDock {
        [SerializeField]
        private LanternMallGuideStep m_Step;
        [SerializeField]
        private FunctionGuideDock m_Dock;

        public LanternMallGuideStep Step { get { return m_Step; } }
        public FunctionGuideDock Dock { get { return m_Dock; } }
    }

    [SerializeField]
    private LanternMallGuideDock[] m_MallGuideDocks;
    /// <summary>
    /// Filled by InitMallDic from m_MallGuideDocks. When a step appears twice, the first entry is
    /// kept and the duplicate is logged.
    /// </summary>
    private Dictionary<LanternMallGuideStep, FunctionGuideDock> m_DicMallDock;

    private LanternMallGuideStep m_CurMallGuideStep;

    #region IFunctionHandler
    public void OnGuideContinue() {
        if (LanternData.IsLanternMallGuide) {
            if (m_DicMallDock == null) {
                InitMallDic();
            }
            // Reaching past MallMedal advances LanternData and finishes MallIntro, while leaving
            // SecondItem finishes MallExchange.
            if (m_CurMallGuideStep == LanternMallGuideStep.MallMedal) {
                LanternData.GotoNextGuide();
                LanternData.FinishGuideStep(LanternGuideStep.MallIntro);
            } else if(m_CurMallGuideStep==LanternMallGuideStep.SecondItem){
                LanternData.FinishGuideStep(LanternGuideStep.MallExchange);
            }
            // Incrementing moves to the next declared enum value, so the order of
            // LanternMallGuideStep is the order of the tutorial.
            ++m_CurMallGuideStep;
            ShowCurGuide();
        }
    }

    public void OnGuideStop() {
        if (LanternData.IsLanternMallGuide) {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }
    }
    #endregion

    public void FinishGuide(LanternMallGuideStep step) {
        if (m_CurMallGuideStep == step) {
            OnGuideContinue();
        }
    }

    public bool TryFinishGuide(LanternMallGuideStep step,Transform trans) {
        FunctionGuideDock dock = null;
        if (m_CurMallGuideStep == step) {
            dock = GetDockByStep(step);
            // Continues only when the acting transform is the one bound to this step's dock
            // through AttachTransform.
            if (dock != null && dock.m_TransGuideArrow == trans) {
                OnGuideContinue();
            }
        } else if (m_CurMallGuideStep == LanternMallGuideStep.FirstItem && step==LanternMallGuideStep.Exchage) {
            ShowCurGuide();
            return false;
        } else if(m_CurMallGuideStep==LanternMallGuideStep.Exchage && step==LanternMallGuideStep.FirstItem) {
            --m_CurMallGuideStep;
            ShowCurGuide();
            return false;
        }
        // True covers a matching step, including one whose arrow transform did not match, and
        // every other unrelated step.
        return true;
    }

    public void RefreshItemGuide() {
        if (IsExchangeItemGuide()) {
            if (m_CurMallGuideStep == LanternMallGuideStep.Exchage) {
                // Rolls Exchage back to FirstItem, so the item has to be chosen again before
                // exchanging.
                m_CurMallGuideStep = LanternMallGuideStep.FirstItem;
            }
            ShowCurGuide();
        }
    }

    public void AttachTransform(LanternMallGuideStep step, Transform transform) {
        if (m_DicMallDock.ContainsKey(step)) {
            FunctionGuideDock dock = m_DicMallDock[step];
            if (dock != null) {
                dock.m_TransGuideArrow = transform;
            }
        }
    }

    private bool IsExchangeItemGuide() {
        return m_CurMallGuideStep == LanternMallGuideStep.FirstItem || m_CurMallGuideStep == LanternMallGuideStep.Exchage
            || m_CurMallGuideStep == LanternMallGuideStep.SecondItem;
    }

    private void ShowCurGuide() {
        FunctionGuideDock guideDock=GetDockByStep(m_CurMallGuideStep);
        if (guideDock != null) {
            // The tip key is built from the step's enum name, e.g. "LanternGuide_MallMedal".
            guideDock.ShowGuide(SystemTips.GetTipsContent("LanternGuide_" + m_CurMallGuideStep), false, this);
        }
    }

    private FunctionGuideDock GetDockByStep(LanternMallGuideStep step) {
        FunctionGuideDock dock = null;
        if (m_DicMallDock != null && m_DicMallDock.ContainsKey(step)) {
            dock = m_DicMallDock[step];
        }
        return dock;
    }

    private void InitMallDic() {
        if (m_MallGuideDocks != null && m_MallGuideDocks.Length > 0) {
            LanternMallGuideDock mallDock = null;
            LanternMallGuideStep step = LanternMallGuideStep.None;
            if (m_DicMallDock == null) {
                m_DicMallDock = new Dictionary<LanternMallGuideStep, FunctionGuideDock>();
            }
            for (int i = 0; i < m_MallGuideDocks.Length; ++i) {
                mallDock = m_MallGuideDocks[i];
                if (mallDock != null) {
                    step = mallDock.Step;
                    if (!m_DicMallDock.ContainsKey(step)) {
                        m_DicMallDock.Add(step, mallDock.Dock);
                    } else {
                        Debug.LogError("LanternMallGuide.Awake m_DicMallDock contains step:" + step);
                    }
                }
            }
        }
    }

    public void CheckFinish() {
        if (LanternData.CurLanternGuideStep == LanternGuideStep.MallExchange) {
            // Any mall step up to TabMedal jumps to MallMedal. After that, any step still before
            // Exchage moves LanternData back one lantern step.
            if (m_CurMallGuideStep <= LanternMallGuideStep.TabMedal) {
                m_CurMallGuideStep = LanternMallGuideStep.MallMedal;
            }
            if (m_CurMallGuideStep < LanternMallGuideStep.Exchage) {
                LanternData.GoToPrevGuide();
            }
        }
    }
}
