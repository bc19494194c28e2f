/*
 * Fills and handles the guide-review list in the settings UI. Each time the view is shown,
 * RefreshGuideList builds entries for the star show and lantern guides when their conditions hold,
 * and for SuperOsu and a range of song modes, then hands them to ViewItemList. Picking an entry
 * runs ViewGuide, which switches into a mode's guide, restarts the lantern guide with a follow-me
 * arrow, or restarts the star show guide. At the tradition guide step the list jumps to the
 * Tradition entry.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.StarShow;
using UnityEngine;

public class UIViewGuide_Ctrl : MonoBehaviour
{
    [SerializeField]
    private ViewItemList m_ItemList;
    [SerializeField]
    private AllSettingUI_Control m_AllSettingCtrl;
    /// <summary>
    /// Texture names stored as m_Data of the lantern and star show entries; ViewGuideItem loads
    /// them as icons.
    /// </summary>
    [SerializeField]
    private string m_StrLanternGuideTexName;
    [SerializeField]
    private string m_StrStarShowGuideTexName = "t_m_mxxc";

    public void ShowViewGuide(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            RefreshGuideList();
        }
    }

    public void ViewGuide(ViewGuideInfo info)
    {
        // For mode entries m_Data holds the SongMode added by AddModeToList; the settings UI's ID
        // and current type are packed into a GuideSwitchInfo for SwitchToGuide.
        if (info.m_GuideType == ViewGuideType.Mode)
        {
            GuideSwitchInfo info2 = new GuideSwitchInfo(m_AllSettingCtrl.UIID, m_AllSettingCtrl.CurrentType);
            // Started on MainCoroutine rather than this component, so it does not depend on this
            // view staying active.
            MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToGuide((SongMode) ((byte) info.m_Data), true, info2));
        }
        else if (info.m_GuideType == ViewGuideType.Lantern)
        {
            LanternData.StartReguide();
            ShowLanternReguide();
            UIMgr.CloseUI(m_AllSettingCtrl);
        }
        else if (info.m_GuideType == ViewGuideType.StarShow)
        {
            StarShowData.StartReguide();
            // If the restarted guide sits at its first dialog step, the settings UI is only hidden
            // and the dialog broadcast; otherwise it is closed.
            if (StarShowData.CurGuideStep == StarShowGuideStep.DialogAgent1)
            {
                UIMgr.HideUI(m_AllSettingCtrl.UIID);
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", StarShowData.GetGuideTips(StarShowGuideStep.DialogAgent1));
            }
            else
            {
                UIMgr.CloseUI(m_AllSettingCtrl);
            }
        }
    }

    private void RefreshGuideList()
    {
        List<ViewGuideInfo> modeList = new List<ViewGuideInfo>();
        // Entry order: star show first (only while m_GuideQuestState is 0), then lantern (only
        // after all lantern guides are finished), then SuperOsu, then each mode from Taiko while
        // its byte value stays below 8.
        if (NewGuideData.m_GuideQuestState == 0)
        {
            AddStarShowToList(modeList);
        }
        if (LanternData.FinishAllGuide)
        {
            AddLanternToList(modeList);
        }
        SongMode superOsu = SongMode.SuperOsu;
        AddModeToList(superOsu, modeList);
        for (SongMode mode2 = SongMode.Taiko; (byte) mode2 < 8; mode2++)
        {
            AddModeToList(mode2, modeList);
        }
        // needJump and the Tradition target come from the same GuideViewGuideTradition check, so a
        // jump always targets Tradition.
        bool needJump = NeedShowGudieArrow();
        SongMode none = SongMode.None;
        if (needJump)
        {
            none = GuideMode();
        }
        if (m_ItemList != null)
        {
            m_ItemList.InitItemList(modeList, needJump, none);
        }
        modeList.Clear();
    }

    private void AddModeToList(SongMode mode, List<ViewGuideInfo> modeList)
    {
        // A mode is listed only when the factory has a guide for it and ModelDataMgr has model
        // data under its byte ID.
        ModeGuideBase base2 = ModeGuideFactory.Create(mode);
        CModelInfo modelByID = ModelDataMgr.GetModelByID((byte) mode);
        if ((base2 != null) && (modelByID != null))
        {
            ViewGuideInfo item = new ViewGuideInfo
            {
                m_GuideType = ViewGuideType.Mode,
                m_Data = mode
            };
            modeList.Add(item);
        }
    }

    private void AddLanternToList(List<ViewGuideInfo> modeList)
    {
        ViewGuideInfo item = new ViewGuideInfo {
            m_GuideType = ViewGuideType.Lantern,
            m_Data = m_StrLanternGuideTexName
        };
        modeList.Add(item);
    }

    private void AddStarShowToList(List<ViewGuideInfo> modeList)
    {
        if (modeList != null)
        {
            ViewGuideInfo item = new ViewGuideInfo {
                m_GuideType = ViewGuideType.StarShow,
                m_Data = m_StrStarShowGuideTexName
            };
            modeList.Add(item);
        }
        else
        {
            Debug.LogError("UIViewGuide_Ctrl.AddStarShowToList modeList can not be null");
        }
    }

    private bool NeedShowGudieArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition)
        {
            return true;
        }
        return false;
    }

    private SongMode GuideMode()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition)
        {
            return SongMode.Tradition;
        }
        return SongMode.None;
    }

    private void ShowLanternReguide()
    {
        // transform stays null when any scene lookup fails; the error is logged and the guide
        // below is still shown, just without a target.
        Transform transform = null;
        if (CSceneBehaviour.Current == null)
        {
            Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide CSceneBehaviour.Current can not be null");
        }
        else
        {
            IStandPlayerPosition[] standPlayerPosition = CSceneBehaviour.Current.StandPlayerPosition;
            if ((standPlayerPosition == null) || (standPlayerPosition.Length <= 0))
            {
                Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide standPlayerPosition must larger than 0");
            }
            else
            {
                IStandPlayerPosition position2 = standPlayerPosition[0];
                // Index 8 needs at least nine entries, hence the Length <= 8 check.
                if ((((position2 == null) || (position2.PlayerPosition == null)) || (position2.PlayerPosition.Length <= 8)))
                {
                    Debug.LogError("UIViewGuide_Ctrl.ShowLanternReguide pos.PlayerPosition must larger than 8");
                }
                else
                {
                    transform = position2.PlayerPosition[8];
                }
            }
        }
        // Any existing guide arrow is detached before the follow-me guide is shown.
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(SystemTips.GetTipsContent("LanternGuide_FollowMe"), false, null, transform, GuideArrowDir.T2B, GameLayer.Scene_UI, null, false, Vector3.zero, false);
    }
}
