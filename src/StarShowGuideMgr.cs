/*
 * Steps the star-show tutorial through its stages, showing each step either as an NPC dialog
 * broadcast or as a FunctionGuideDock hint on a UI element. The step order is held in
 * StarShowData; this component reads the current step, advances it through GoToNextGuide or rolls
 * it back through TryRevertGuide, and then redraws. BuildeDic has to run before ShowGuide can find
 * any dock. When the controller reports a tab switch, a tab step completes if the expected tab was
 * chosen and is reverted otherwise; the guide-arrow message advances dialog steps.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Prefab;
using UnityEngine;

public class StarShowGuideMgr : MonoBehaviour, IFunctionHandler
{
    [SerializeField] StarShowGuide[] m_GuideArr;

    /// <summary>
    /// Maps each step to its dock. It stays null until BuildeDic runs, so GetGuide returns null
    /// before then.
    /// </summary>
    private Dictionary<StarShowGuideStep, FunctionGuideDock> m_GuideDic;
    
    [System.Serializable]
    class StarShowGuide
    {
        [SerializeField] StarShowGuideStep m_Step;
        [SerializeField] FunctionGuideDock m_Dock;

        public StarShowGuideStep Step
        {
            get { return m_Step; }
        }

        public FunctionGuideDock Dock
        {
            get { return m_Dock; }
        }
    }

    public void AddHideGuideDialogListener()
    {
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    public void RemoveHideGuideDialogListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
    }

    /// <summary>
    /// Reuses the existing dictionary. For a repeated step the first entry is kept and later ones
    /// only log a warning; null docks are still added.
    /// </summary>
    public void BuildeDic()
    {
        if(m_GuideArr != null)
        {
            StarShowGuide guide = null;
            StarShowGuideStep step = StarShowGuideStep.None;
            if(m_GuideDic == null)
            {
                m_GuideDic = new Dictionary<StarShowGuideStep, FunctionGuideDock>();
            }
            else
            {
                m_GuideDic.Clear();
            }
            for(int i = 0; i < m_GuideArr.Length; i++)
            {
                guide = m_GuideArr[i];
                if(guide != null)
                {
                    step = guide.Step;
                    if(!m_GuideDic.ContainsKey(step))
                    {
                        m_GuideDic.Add(step, guide.Dock);
                    }
                    else
                    {
                        Debug.LogWarning("StarShowGuideMgr.BuildeDic m_GuideDic contain key: "+step);
                    }
                }
            }
        }
    }

    public void ShowCurGuide()
    {
        ShowGuide(StarShowData.CurGuideStep);
    }

    /// <summary>
    /// Advances only when step is the current one, so a late or repeated report does not skip
    /// ahead.
    /// </summary>
    public void FinishiGuide(StarShowGuideStep step)
    {
        if(StarShowData.CurGuideStep == step)
        {
            OnGuideContinue();
        }
    }

    /// <summary>
    /// Redraws only when StarShowData reports that the rollback took place.
    /// </summary>
    public void RevertGuide(StarShowGuideStep step)
    {
        if(StarShowData.TryRevertGuide(step))
        {
            ShowGuide(StarShowData.CurGuideStep);
        }
    }

    #region IFunctionHandler

    /// <summary>
    /// Also called by a dock through IFunctionHandler, since ShowGuide passes this component to
    /// dock.ShowGuide.
    /// </summary>
    public void OnGuideContinue()
    {
        StarShowData.GoToNextGuide();
        ShowGuide(StarShowData.CurGuideStep);
    }

    public void OnGuideStop()
    {
		
    }
    #endregion

    /// <summary>
    /// Advances only when the current step is a dialog step, so the arrow message cannot skip a
    /// dock step.
    /// </summary>
    void OnHideGuideDialog()
    {
        if(StarShowData.IsGuidingDialog(StarShowData.CurGuideStep))
        {
            OnGuideContinue();
        }
    }

    void ShowGuide(StarShowGuideStep step)
    {
        // The previous hint is detached first, so only the new step's hint stays visible.
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        string conent = StarShowData.GetGuideTips(step);
        if(StarShowData.IsGuidingDialog(step))
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", 
                                                "yd_npc_2", 
                                                conent);
        }
        else
        {
            // A step with no dock shows nothing.
            FunctionGuideDock dock = GetGuide(step);
            if(dock != null)
            {
                dock.ShowGuide(conent, false, this, null);
            }
        }
    }

    public FunctionGuideDock GetGuide(StarShowGuideStep step)
    {
        if(m_GuideDic != null && m_GuideDic.ContainsKey(step))
        {
            return m_GuideDic[step];
        }
        return null;
    }

    public void SwitchTab(StarShowTabType tabType)
    {
        if(StarShowData.IsGuidingAgent())
        {
            if(tabType == StarShowTabType.Agent)
            {
                FinishiGuide(StarShowGuideStep.TabAgent);
            }
            else
            {
                RevertGuide(StarShowGuideStep.TabAgent);
            }
        }
        else if(StarShowData.IsGuidingAnn())
        {
            if(tabType == StarShowTabType.Announce)
            {
                FinishiGuide(StarShowGuideStep.TabAnn);
            }
            else
            {
                RevertGuide(StarShowGuideStep.TabAnn);
            }
        }
        else if(StarShowData.IsGuidingMall())
        {
            // While the mall guide runs, leaving the Announce tab shows a follow-me hint on the
            // Announce tab's dock.
            if(tabType != StarShowTabType.Announce)
            {
                FunctionGuideDock dock = GetGuide(StarShowGuideStep.TabAnn);
                if(dock != null)
                {
                    dock.ShowGuide(SystemTips.GetTipsContent("StarShow_Guide_FollowMe"), false, this, null);
                }
            }
        }
    }
}
