/*
 * Guides the lantern tutorial inside a room and only acts when RoomData.RoomType is Lantern.
 * CheckGuide runs on every continue from a dock and dispatches on LanternData.CurLanternGuideStep.
 * For LobbyCreateRoom, MallExchange and SingleFinish, the first call shows a dock and records it
 * in m_CurLanternGuideDock. The next call finds that dock already current, advances LanternData
 * and checks again. MultiIntro walks the m_RoomIntro docks by index. Any step without a case
 * detaches the guide.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class LanternRoomGuide : MonoBehaviour,IFunctionHandler
{
    [SerializeField]
    private FunctionGuideDock m_EnterRoomSuc;
    [SerializeField]
    private FunctionGuideDock[] m_RoomIntro;
    [SerializeField]
    private FunctionGuideDock m_GoToMall;
    [SerializeField]
    private FunctionGuideDock m_MallQuit;
    [SerializeField]
    private FunctionGuideDock m_SingleMode;
    [SerializeField]
    private FunctionGuideDock m_FinishGuide;

    private FunctionGuideDock m_CurLanternGuideDock;
    /// <summary>
    /// Starts at -1 so the first MultiIntro call shows index 0. It is never reset here.
    /// </summary>
    private int m_CurRoomIntroIndex = -1;

    #region IFunctionHandler
    public void OnGuideContinue() {
        CheckGuide();
    }

    public void OnGuideStop() {
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }
    #endregion

    private void GotoNextGuide() {
        LanternData.GotoNextGuide();
        CheckGuide();
    }

    private void CheckGuide() {
        if (RoomData.RoomType == CreateRoomType.Lantern) {
            switch (LanternData.CurLanternGuideStep) {
                case LanternGuideStep.LobbyCreateRoom:
                    ShowLanternLobbyCreateRoom();
                    break;
                case LanternGuideStep.MultiIntro:
                    ShowLanternMultiIntro();
                    break;
                case LanternGuideStep.MallIntro:
                    ShowLanternMallIntro();
                    break;
                case LanternGuideStep.MallExchange:
                    ShowLanternMallExchange();
                    break;
                case LanternGuideStep.SingleChoose:
                    ShowLanternSingleChoose();
                    break;
                case LanternGuideStep.SingleFinish:
                    ShowLanternSingleFinish();
                    break;
                default:
                    // Steps without a room dock detach any guide that is showing.
                    OnGuideStop();
                    break;
            }
        }
    }

    private void ShowLanternSingleChoose() {
        // This dock is re-shown on every continue, and nothing in this class advances the step
        // from here.
        m_CurLanternGuideDock = m_SingleMode;
        ShowLanternGuide("LanternGuide_FollowMe");
    }

    private void ShowLanternSingleFinish() {
        // The first call shows the finish dock. A continue while it is current moves to the next
        // lantern step.
        if (m_CurLanternGuideDock != m_FinishGuide) {
            m_CurLanternGuideDock = m_FinishGuide;
            ShowLanternGuide("LanternGuide_SingleFinish");
        } else {
            GotoNextGuide();
        }
    }

    private void ShowLanternLobbyCreateRoom() {
        if (m_CurLanternGuideDock != m_EnterRoomSuc) {
            m_CurLanternGuideDock = m_EnterRoomSuc;
            ShowLanternGuide("LanternGuide_LobbyCreateRoom");
        } else {
            // Only this step is marked finished before advancing. MallExchange and SingleFinish
            // just advance.
            LanternData.FinishGuideStep(LanternGuideStep.LobbyCreateRoom);
            GotoNextGuide();
        }
    }

    private void ShowLanternMallExchange() {
        if (m_CurLanternGuideDock != m_MallQuit) {
            m_CurLanternGuideDock = m_MallQuit;
            ShowLanternGuide("LanternGuide_MallExchange");
        } else {
            GotoNextGuide();
        }
    }

    private void ShowLanternMallIntro() {
        // Nothing here advances MallIntro; LanternMallGuide.OnGuideContinue finishes it after the
        // MallMedal step.
        m_CurLanternGuideDock = m_GoToMall;
        ShowLanternGuide("LanternGuide_MallIntro");
    }

    private void ShowLanternMultiIntro() {
        if (m_RoomIntro != null && m_RoomIntro.Length > 0) {
            // With 2 intro docks, calls show indices 0 and 1, and the third call finishes
            // MultiIntro and moves on.
            if (m_CurRoomIntroIndex >= m_RoomIntro.Length - 1) {
                LanternData.FinishGuideStep(LanternGuideStep.MultiIntro);
                GotoNextGuide();
            } else {
                ++m_CurRoomIntroIndex;
                m_CurLanternGuideDock = m_RoomIntro[m_CurRoomIntroIndex];
                // Tip key such as "LanternGuide_MultiIntro0", from the step name plus the index.
                ShowLanternGuide("LanternGuide_" + LanternData.CurLanternGuideStep + m_CurRoomIntroIndex);
            }
        } else {
            Debug.LogError("LobbyUI_Ctrl.OnNextLanternGuide m_LobbyInto can not be empty");
        }
    }

    private void ShowLanternGuide(string str) {
        if (m_CurLanternGuideDock != null) {
            m_CurLanternGuideDock.ShowGuide(SystemTips.GetTipsContent(str), false, this);
        }
    }
}
