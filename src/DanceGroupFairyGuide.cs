/*
 * Runs a step-by-step fairy guide whose current step and replay flag live in the static
 * DanceGroupFairyData. Awake turns the inspector array into a map from step to hint dock.
 * ShowGuide reads the current step and either broadcasts an NPC dialog for the start and finish
 * steps or shows that step's hint text on its mapped dock, passing this component as the handler.
 * GoToNextGuide removes the current hint, reports the finish of certain steps to the server on a
 * first run, advances the shared step and then shows the next hint.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Prefab;

public class DanceGroupFairyGuide : MonoBehaviour,IFunctionHandler
{
    #region variables
    [SerializeField]
    FairyGuideDock[] m_FairyDocks;
    Dictionary<FairyGuideStep, FunctionGuideDock> m_FairyGuideDockDic;

    #endregion

    #region properties
    #endregion

    #region override

    void Awake()
    {
        m_FairyGuideDockDic = new Dictionary<FairyGuideStep, FunctionGuideDock>();
        FairyGuideDock dock = null;
        if (m_FairyDocks != null)
        {
            for (int i = 0; i < m_FairyDocks.Length; i++)
            {
                dock = m_FairyDocks[i];
                if (dock != null)
                {
                    // Dictionary.Add throws if two entries share a step. Entries with a null dock
                    // are skipped, so GetDockByStep returns null for that step and ShowGuide shows
                    // nothing for it.
                    m_FairyGuideDockDic.Add(dock.m_Step, dock.m_Dock);
                }
            }
        }
    }

    #endregion

    #region implement methods

    #region  interface IFunctionHandler

    /// <summary>
    /// These five steps go through GoToNextGuide so the next hint is shown and any finish report is
    /// sent; every other step only advances the state without showing anything.
    /// </summary>
    public void OnGuideContinue()
    {
        if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.CheckLevel)
        {
            GoToNextGuide();
        }
        else if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.StayRoom)
        {
            GoToNextGuide();
        }
        else if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.QuitRoom)
        {
            GoToNextGuide();
        }
        else if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.OpenStorage)
        {
            GoToNextGuide();
        }
        else if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.SceneOperator)
        {
            GoToNextGuide();
        }
        else
        {
            // Here the hint is removed and the step advanced, but ShowGuide is not called, so the
            // next step's hint stays hidden until something else shows it.
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
            DanceGroupFairyData.GoToNextGuide();
        }
    }

    public void OnGuideStop()
    {
		DanceGroupFairyData.ResetGuide();
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    #endregion

    public void GoToNextGuide()
    {
        // The old hint is detached first so it is gone before the next dock shows its own hint.
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        FairyGuideStep curStep = DanceGroupFairyData.m_CurGuideStep;

        // Finish reports are only sent on a first run; a replay reports nothing. The step being
        // left is what is reported, e.g. leaving QuitRoom sends FairyLevel.
        if (!DanceGroupFairyData.m_IsReGuiding)
        {
            GuideType gt = GuideType.None;
            if (curStep == FairyGuideStep.QuitRoom)
            {
                gt = GuideType.FairyLevel;
            }
            else if (curStep == FairyGuideStep.OpenStorage)
            {
                gt = GuideType.FairyStorage;
            }
            else if (curStep == FairyGuideStep.SceneOperator)
            {
                gt = GuideType.FairyScene;
            }

            if (gt != GuideType.None)
            {
                GameMsg_C2S_RequestGuideFinish msg = new GameMsg_C2S_RequestGuideFinish();
                msg.mGuideType = (ushort)(gt);
                NetworkMgr.SendMsg(msg);
            }
        }
        // This comes after the report so that curStep above still holds the completed step;
        // ShowGuide then reads the newly advanced step.
        DanceGroupFairyData.GoToNextGuide();
        ShowGuide();
    }

    public void ShowGuide()
    {
        FairyGuideStep curStep = DanceGroupFairyData.m_CurGuideStep;
        if (curStep == FairyGuideStep.StartGuide)
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", SystemTips.GetTipsContent("FairyGuide_DialogStart"), MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else if (curStep == FairyGuideStep.FinishGuide)
        {
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_4", SystemTips.GetTipsContent("FairyGuide_DialogEnd"), MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            FunctionGuideDock dock = GetDockByStep(curStep);
            if (dock != null)
            {
                // The tip key is built from the enum name, e.g. step StayRoom looks up
                // "FairyGuide_StayRoom".
                string strTxtKey = "FairyGuide_" + curStep.ToString();
                string content = SystemTips.GetTipsContent(strTxtKey);

				// canRepeat is true only during a replay and never at QuitRoom. For example, a
				// replay at QuitRoom gives false.
				bool canRepeat = DanceGroupFairyData.m_IsReGuiding && curStep != FairyGuideStep.QuitRoom;

				dock.ShowGuide(content, canRepeat, this, null);
            }

        }       
    }

    /// <summary>
    /// Returns null when the step has no entry, or when Awake has not built the map yet.
    /// </summary>
    FunctionGuideDock GetDockByStep(FairyGuideStep step)
    {
        FunctionGuideDock info = null;
        if(m_FairyGuideDockDic != null && m_FairyGuideDockDic.ContainsKey(step))
        {
            info = m_FairyGuideDockDic[step];
        }
        return info;
    }
    #endregion

    #region helper class

    /// <summary>
    /// This is an inspector-editable pair that links one guide step to the dock that shows its
    /// hint.
    /// </summary>
    [System.Serializable]
    class FairyGuideDock
    {
        public FairyGuideStep m_Step;
        public FunctionGuideDock m_Dock;
    }
    #endregion
}
