/*
 * Runs the lobby part of the lantern tutorial and passes itself to each dock's ShowGuide as the
 * IFunctionHandler, so continue and stop come back here. While the guide step lies strictly
 * between OtherPage and MultiIntro and the lobby shows the lantern room type, it points at the
 * create-room dock; ShowConfirmGuide points at the confirm dock instead. Otherwise, on the
 * LobbyIntro step, each continue shows the next m_LobbyIntro dock. After the last one it finishes
 * that step, advances LanternData and checks again. A messenger event, listened to only while the
 * component is enabled, re-shows the create-room arrow.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class LanternLobbyGuide : MonoBehaviour,IFunctionHandler
{
    [SerializeField]
    private LobbyUI_Ctrl m_LobbyCtrl;
    [SerializeField]
    private FunctionGuideDock[] m_LobbyIntro;
    [SerializeField]
    private FunctionGuideDock m_CreateRoom;
    [SerializeField]
    private FunctionGuideDock m_CreateConfirm;

    private FunctionGuideDock m_CurLanternGuideDock;
    /// <summary>
    /// Starts at -1 so the first intro call shows index 0. Nothing in this class resets it.
    /// </summary>
    private int m_CurLobbyIntroIndex = -1;

    private void OnEnable() {
        Messenger.AddListener("NewGuide_ShowGuideArrow_LobbyCreate", OnHideLobbyCreate);
    }

    private void OnDisable() {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_LobbyCreate", OnHideLobbyCreate);
    }

    #region IFunctionHandler
    public void OnGuideContinue() {
        CheckGuide();
    }

    public void OnGuideStop() {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }
    #endregion

    public void ShowConfirmGuide() {
        if (NeedCreateLanternRoomGuide()) {
            m_CurLanternGuideDock = m_CreateConfirm;
            ShowLanternGuide("LanternGuide_FollowMe");
        }
    }

    private void CheckGuide() {
        if (NeedCreateLanternRoomGuide()) {
            m_CurLanternGuideDock = m_CreateRoom;
            ShowLanternGuide("LanternGuide_FollowMe");
        } else if (LanternData.CurLanternGuideStep == LanternGuideStep.LobbyIntro) {
            ShowLanternLobbyIntro();
        }
    }

    private void OnHideLobbyCreate() {
        if (NeedCreateLanternRoomGuide()) {
            m_CurLanternGuideDock = m_CreateRoom;
            ShowLanternGuide("LanternGuide_FollowMe");
        }
    }

    private void GotoNextGuide() {
        LanternData.GotoNextGuide();
        CheckGuide();
    }

    private void ShowLanternLobbyIntro() {
        if (m_LobbyIntro != null && m_LobbyIntro.Length > 0) {
            // With 3 docks, successive calls show indices 0, 1 and 2. The fourth call sees 2 >= 2
            // and completes the step.
            if (m_CurLobbyIntroIndex >= m_LobbyIntro.Length - 1) {
                LanternData.FinishGuideStep(LanternGuideStep.LobbyIntro);
                GotoNextGuide();
            } else {
                ++m_CurLobbyIntroIndex;
                m_CurLanternGuideDock = m_LobbyIntro[m_CurLobbyIntroIndex];
                // The tip key joins the step's enum name and the index, e.g.
                // "LanternGuide_LobbyIntro0".
                ShowLanternGuide("LanternGuide_" + LanternData.CurLanternGuideStep + m_CurLobbyIntroIndex);
            }
        } else {
            Debug.LogError("LobbyUI_Ctrl.OnNextLanternGuide m_LobbyInto can not be empty");
        }
    }

    private bool NeedCreateLanternRoomGuide() {
        // This range check depends on the declared order of LanternGuideStep values.
        return LanternData.CurLanternGuideStep < LanternGuideStep.MultiIntro && LanternData.CurLanternGuideStep > LanternGuideStep.OtherPage
            && m_LobbyCtrl != null && m_LobbyCtrl.CurLobbyType == LobbyRoomType.LanternRoom;
    }

    private void ShowLanternGuide(string str) {
        if (m_CurLanternGuideDock != null) {
            m_CurLanternGuideDock.ShowGuide(SystemTips.GetTipsContent(str), false, this);
        }
    }
}
