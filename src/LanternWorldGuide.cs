/*
 * Places tutorial arrows on the lantern world map for the SingleChoose and SingleFinish steps.
 * CheckGuide picks the main-story dock or the right quit dock. ShowSectionGuide also runs on a
 * messenger event while the component is enabled, and picks the first-stage dock or the left quit
 * dock. Before showing the first-stage dock, it sets the arrow direction from the best stage
 * number and moves the dock over that stage by projecting it from the scene camera into the UI
 * camera. That dock only appears when the chosen zone is the best zone and the stored camera
 * direction matches the one for the best stage. Docks are shown without a handler, so no continue
 * callback returns here.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class LanternWorldGuide : MonoBehaviour
{
    [SerializeField]
    private LanternControl m_Control;
    [SerializeField]
    private FunctionGuideDock m_LanternWorldGuideMainStory;
    [SerializeField]
    private FunctionGuideDock m_LanternWolrdGuideFirstStage;
    [SerializeField]
    private FunctionGuideDock m_LanternWorldGuideQuitLeft;
    [SerializeField]
    private FunctionGuideDock m_LanternWorldGuideQuitRight;

    private FunctionGuideDock m_CurGuide;
    /// <summary>
    /// Looked up once from the current scene's LanternScene and cached; later refreshes reuse it.
    /// </summary>
    private Transform m_TransBestStage;
    /// <summary>
    /// Target camera of the scene's camera control, cached after the first successful lookup.
    /// </summary>
    private Camera m_SceneCamera;
    /// <summary>
    /// Last value given to RefreshStageCameraDir, and 0 until it is called. NeedShowStageGuide
    /// compares against it.
    /// </summary>
    private int m_StageCameraDir;

    private void OnEnable() {
        Messenger.AddListener("LanternGuide_QuitStageInfo", ShowSectionGuide);
    }

    private void OnDisable() {
        Messenger.RemoveListener("LanternGuide_QuitStageInfo", ShowSectionGuide);
    }

    public void RefreshStageCameraDir(int cameraDir) {
        m_StageCameraDir = cameraDir;
    }

    public void ShowSectionGuide() {
        if (LanternData.CurLanternGuideStep == LanternGuideStep.SingleChoose) {
            if (NeedShowStageGuide()) {
                RefreshStageGuideDock();
                m_CurGuide = m_LanternWolrdGuideFirstStage;
                ShowCurGuide();
            }
        } else if (LanternData.CurLanternGuideStep == LanternGuideStep.SingleFinish) {
            m_CurGuide = m_LanternWorldGuideQuitLeft;
            ShowCurGuide();
        }
    }
    
    public void CheckGuide() {
        if (LanternData.CurLanternGuideStep == LanternGuideStep.SingleChoose) {
            m_CurGuide = m_LanternWorldGuideMainStory;
        } else if (LanternData.CurLanternGuideStep == LanternGuideStep.SingleFinish) {
            m_CurGuide = m_LanternWorldGuideQuitRight;
        }
        // On any other step m_CurGuide keeps its previous dock, which is shown again if set.
        ShowCurGuide();
    }

    public void HideGuide() {
        // Detaches only if a dock has been chosen at some point.
        if (m_CurGuide != null) {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
        }
    }

    private void ShowCurGuide() {
        if (m_CurGuide != null) {
            m_CurGuide.ShowGuide( SystemTips.GetTipsContent("LanternGuide_FollowMe"),false);
        }
    }

    private void RefreshStageGuideDock() {
        RefreshStageGuideArrow();
        // A missing scene is logged here, and the camera check below then ends the method.
        CSceneBehaviour scene = CSceneBehaviour.Current;
        if (scene == null) {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock curScene can not be null");
        } else {
            if (m_TransBestStage == null) {
                LanternScene lanternScene = scene.GetComponent<LanternScene>();
                if (lanternScene == null) {
                    Debug.LogError("LanternWorldGuide.RefreshStageGuideDock lanternScene can not be null");
                } else {
                    m_TransBestStage = lanternScene.GetGuideTrans(LanternData.m_MyBestStage);
                }
            }
            if (m_SceneCamera == null && scene != null) {
                ISceneCamera sceneCamera = scene.CameraControl;
                if (sceneCamera != null)
                    m_SceneCamera = sceneCamera.TargetCamera;
            }
        }
        if (m_SceneCamera == null) {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_SceneCamera can not be null");
            return;
        } else if (m_TransBestStage == null) {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_TransFirstStage can not be null");
            return;
        } else if (m_LanternWolrdGuideFirstStage == null) {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideDock m_LanternWolrdGuideFirstStage can not be null");
            return;
        } else {
            Camera uiCamera = m_LanternWolrdGuideFirstStage.m_Camera;
            if (uiCamera == null) {
                Debug.LogError("LanternWorldGuide.RefreshStageGuideDock uiCamera can not be null");
                return;
            } else {
                float zPos = m_LanternWolrdGuideFirstStage.transform.localPosition.z;
                // The best stage is projected to screen space by the scene camera. Its z is zeroed
                // before the UI camera maps it back into world space. The dock's original local z
                // is then restored, so only x and y follow the stage.
                Vector3 stagePos = m_SceneCamera.WorldToScreenPoint(m_TransBestStage.position);
                stagePos.z = 0;
                Vector3 screenPos = uiCamera.ScreenToWorldPoint(stagePos);
                m_LanternWolrdGuideFirstStage.transform.position = screenPos;
                Vector3 tempPos = m_LanternWolrdGuideFirstStage.transform.localPosition;
                tempPos.z = zPos;
                m_LanternWolrdGuideFirstStage.transform.localPosition = tempPos;
            }
        }
    }

    private void RefreshStageGuideArrow() {
        if (m_LanternWolrdGuideFirstStage == null) {
            Debug.LogError("LanternWorldGuide.RefreshStageGuideArrow m_LanternWolrdGuideFirstStage can not be null");
        } else {
            GuideArrowDir dir = GuideArrowDir.None;
            // Traced: stage 7 gives 1, so R2L; stage 6 gives 0, so L2R; stages 3 and 4 give 3 and
            // 4, so T2B.
            switch (LanternData.m_MyBestStage % 6) {
                case 1:
                case 2:
                    dir = GuideArrowDir.R2L;
                    break;
                case 0:
                case 5:
                    dir = GuideArrowDir.L2R;
                    break;
                default:
                    dir = GuideArrowDir.T2B;
                    break;
            }
            m_LanternWolrdGuideFirstStage.m_ArrowDir = dir;
        }
    }

    private bool NeedShowStageGuide() {
        bool needShow = false;
        // A chosen zone other than the best zone never shows the stage guide.
        if (LanternData.m_MyBestZone != LanternData.m_ChoosedZone) {
            needShow = false;
        } else if (m_Control == null) {
            Debug.LogError("LanternWorldGuide.NeedShowSingleChoose m_Control can not be null");
        } else {
            // Shown only when the camera direction last reported for the map equals the direction
            // LanternControl gives for the best stage.
            needShow = m_StageCameraDir == m_Control.GetCameraDirection(LanternData.m_MyBestStage);
        }
        return needShow;
    }
}
