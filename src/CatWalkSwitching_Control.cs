/*
 * Drives a full-screen transition overlay for the cat walk mode: a progress percentage, a set of
 * progress animations, and a waiting panel that shows both dance groups before a battle. Awake
 * stores the instance in a static field. The static ShowSwitching, HideSwitching,
 * SetSwitchingProgress and IsCatWalkSwitchingPlaying calls forward to that instance and do nothing
 * when there is none. ShowOne resets the animations and turns the camera objects on, SetProgress
 * pushes a byte percentage to the label and the animations, and HideOne releases the waiting panel
 * and turns the cameras off. OnClickLeave tears down the scene and battle state and chooses the
 * next destination from whether the battle has a result.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;

public class CatWalkSwitching_Control : UIWnd
{
    /// <summary>
    /// Objects switched on as a group by ShowOne and off as a group by HideOne.
    /// </summary>
    [SerializeField]
    private GameObject[] m_CameraObject;
    [SerializeField]
    private UILabel m_txtProgress;
    [SerializeField]
    private AnimationProgress[] m_AniProgress;

    [SerializeField]
    private CatWalkSwitching_InWatting m_WaittingNode;


    protected override void Awake()
    {
        // Registers the instance the static wrappers forward to; HideOne then starts the overlay
        // hidden, with its cameras off.
        s_CatWalkSwitchingControl = this;
        HideOne();
        base.Awake();
    }

    /// <summary>
    /// Last percentage passed to SetProgress; IsPlaying treats any value other than 100 as still in
    /// progress.
    /// </summary>
    private byte m_nCurProgress;
    /// <summary>
    /// Remembered by ShowOne so HideOne knows whether the waiting panel has loaded group icons to
    /// release.
    /// </summary>
    private CatWalkSwitchUIType m_eCurSwitchType;
    private static CatWalkSwitching_Control s_CatWalkSwitchingControl = null;
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_catwalkswitching;
        }
    }


    /// <summary>
    /// Initialises the progress animations each time the window is shown, before the base class
    /// shows it.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (m_AniProgress != null)
        {
            for (int index = 0; index < m_AniProgress.Length; ++index)
            {
                if (m_AniProgress[index] != null)
                {
                    m_AniProgress[index].InitAniProgress();
                }
            }
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// The transition counts as playing until progress is exactly 100, and after that for as long
    /// as any progress animation reports playing. For example, progress 99 returns true whatever
    /// the animations do; progress 100 with every animation idle returns false.
    /// </summary>
    private bool IsPlaying
    {
        get
        {
            bool bRet = false;
            if (m_nCurProgress == 100)
            {
                bRet = false;
                if (m_AniProgress != null)
                {
                    for (int index = 0; index < m_AniProgress.Length; ++index)
                    {
                        if (m_AniProgress[index] != null && m_AniProgress[index].IsPlaying)
                        {
                            bRet = true;
                        }
                    }
                }
            }
            else
            {
                bRet = true;
            }

            return bRet;
        }
    }

    /// <summary>
    /// The order of steps matters: HasResult is read twice before ReleaseCatWalkBattleData clears
    /// the battle data, so moving the reset earlier would change which message is sent and where
    /// the player goes. A battle without a result sends an exit message and switches to the main
    /// scene; a finished battle asks the server to enter the backroom instead.
    /// </summary>
    void OnClickLeave()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            mainPlayer.IsToShow = true;
        }
        //第一步：释放当前每日猫步场景
        if (CSceneBehaviour.Current != null)
        {
            CatWalkScene catWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if (catWalkScene != null)
            {
                // Releases the current scene through its CatWalkScene component; a missing
                // component or scene is only logged, and the remaining steps still run.
                catWalkScene.OnReleaseScene();
            }
            else
            {
                Debug.LogError("CatWalkSwitching_Control OnClickLeave,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkSwitching_Control OnClickLeave,CSceneBehaviour.Current can not be null.");
        }

        //第二步：离开时，判断比赛是否还在进行中
        if (!CatWalkBattleData.HasResult)
        {
            GameMsg_S2C_TShow_ExitFighting msg = new GameMsg_S2C_TShow_ExitFighting();
            NetworkMgr.SendMsg(msg);
        }

        //第三步：如果比赛结束后，回每日猫步Lobby界面，否则返回主场景
        if (CatWalkBattleData.HasResult)
        {
            GameMsg_C2S_TShow_EnterBackroom msg = new GameMsg_C2S_TShow_EnterBackroom();
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
        }

        //Reset 
        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
        CatWalkBattleData.ReleaseCatWalkBattleData();

        //隐藏战斗界面
        UIMgr.HideUI(UIFlag.ui_catwalkpk);
    }

    public static bool IsCatWalkSwitchingPlaying
    {
        get
        {
            // Returns false when no instance exists, so callers can poll before the window has
            // been created.
            if (s_CatWalkSwitchingControl != null)
            {
                return s_CatWalkSwitchingControl.IsPlaying;
            }

            return false;
        }
    }

    public static void ShowSwitching(CatWalkSwitchUIType cwsuType)
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.ShowOne(cwsuType);
        }
    }

    public static void HideSwitching()
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.HideOne();
        }
    }

    public static void SetSwitchingProgress(byte nProgress)
    {
        if (s_CatWalkSwitchingControl != null)
        {
            s_CatWalkSwitchingControl.SetProgress(nProgress);
        }
    }

    void ShowOne(CatWalkSwitchUIType cwsuType)
    {
        m_eCurSwitchType = cwsuType;
        ResetAnimationProgress();

        for (int index = 0; index < m_CameraObject.Length; ++index)
        {
            m_CameraObject[index].SetActive(true);
        }

        // The percentage label is visible only for the Normal type.
        m_txtProgress.gameObject.SetActive(m_eCurSwitchType == CatWalkSwitchUIType.Normal);

        if (m_eCurSwitchType == CatWalkSwitchUIType.WaittingToBattle)
        {
            m_WaittingNode.gameObject.SetActive(true);
            m_WaittingNode.InitWaittingUI();
            // Setting progress to 100 here means IsPlaying for the waiting type depends only on
            // whether the animations are still running.
            SetProgress(100);
        }
        else
        {
            m_WaittingNode.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Releases the group icons only when the last type shown was WaittingToBattle, then
    /// deactivates the waiting panel and the cameras in every case.
    /// </summary>
    void HideOne()
    {
        if (m_eCurSwitchType == CatWalkSwitchUIType.WaittingToBattle)
        {
            m_WaittingNode.ReleaseWaittingUI();
        }

        m_WaittingNode.gameObject.SetActive(false);

        for (int index = 0; index < m_CameraObject.Length; ++index)
        {
            m_CameraObject[index].SetActive(false);
        }
    }
    /// <summary>
    /// Updates the stored value, the label text (45 becomes "45%") and every progress animation.
    /// </summary>
    void SetProgress(byte nProgress)
    {
        m_nCurProgress = nProgress;
        m_txtProgress.text = nProgress.ToString() + "%";

        SetAnimationProgress(nProgress);
    }

    void SetAnimationProgress(byte nProgress)
    {
        if (m_AniProgress != null)
        {
            for (int index = 0; index < m_AniProgress.Length; ++index)
            {
                if (m_AniProgress[index] != null)
                {
                    m_AniProgress[index].PlayToProgress(nProgress);
                }
            }
        }
    }

    void ResetAnimationProgress()
    {
        if (m_AniProgress != null)
        {
            for (int index = 0; index < m_AniProgress.Length; ++index)
            {
                if (m_AniProgress[index] != null)
                {
                    m_AniProgress[index].ResetProgress();
                }
            }
        }
    }
}

/// <summary>
/// Serializable UI block for one dance group: its name, its score digits, a logo, and a loading
/// placeholder shown while the logo texture loads.
/// </summary>
[System.Serializable]
public class CatWalkDanceGroupInfoUI
{
    [SerializeField]
    private UILabel m_txtDanceGroupName;
    [SerializeField]
    private UINumLabel m_txtDanceGroupScore;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UITexture m_LogoIcon;

    /// <summary>
    /// Name of the requested logo texture, kept so ReleaseGroupInfoUI can release it with the same
    /// callback; null once released.
    /// </summary>
    private string m_strIcon;
    /// <summary>
    /// Any missing serialized reference stops initialisation with a logged error before anything is
    /// changed. With valid group info, the name and current round score are shown, the loading
    /// placeholder is enabled, and the logo named from the badge number is requested; for badge 3
    /// the name is "t_tuan_3".
    /// </summary>
    public void InitGroupInfoUI(CatWalkBattleGroupInfo groupInfo)
    {
        if (m_txtDanceGroupName == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_txtDanceGroupName can not be null;");
            return;
        }
        if (m_txtDanceGroupScore == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_txtDanceGroupScore can not be null;");
            return;
        }
        if (m_LoadingTexture == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_LoadingTexture can not be null;");
            return;
        }
        if (m_LogoIcon == null)
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,m_LogoIcon can not be null;");
            return;
        }

        if (groupInfo != null)
        {
            m_txtDanceGroupName.text = groupInfo.m_strName;
            m_txtDanceGroupScore.SetNumValue(groupInfo.m_nCurRoundScore);

            EnableLoadingTexture(true);

            m_strIcon = "t_tuan_" + groupInfo.m_nBadge.ToString();
            PrideLor.Client.Loader.IconLoader.LoadTextureAsync(m_strIcon, LoadIconFinish);
        }
        else
        {
            Debug.LogError("CatWalkDanceGroupInfoUI InitGroupInfoUI,groupInfo can not be null;");
        }
    }

    public void ReleaseGroupInfoUI()
    {
        // Does nothing when no icon was requested or the icon has already been released, so a
        // second call has no effect.
        if (!string.IsNullOrEmpty(m_strIcon))
        {
            PrideLor.Client.Loader.IconLoader.ReleaseTexture(m_strIcon, LoadIconFinish);
            m_strIcon = null;
        }
    }

    /// <summary>
    /// Icon loader callback: shows the texture when one is found, logs when none is, and hides the
    /// loading placeholder in both cases.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture pTexture = PrideLor.Client.Loader.IconLoader.GetTexture(m_strIcon);

        if (pTexture != null)
        {
            m_LogoIcon.mainTexture = pTexture;
        }
        else
        {
            Debug.Log("MyDanceGroupUI_Infomation LoadIconFinish,no texture :" + strIcon);
        }

        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }
}

/// <summary>
/// Binds two group blocks to the left and right groups in CatWalkBattleData; ShowOne calls
/// InitWaittingUI and HideOne calls ReleaseWaittingUI.
/// </summary>
public class CatWalkSwitching_InWatting : MonoBehaviour
{
    [SerializeField]
    private CatWalkDanceGroupInfoUI m_leftGroupInfo;
    [SerializeField]
    private CatWalkDanceGroupInfoUI m_rightGroupInfo;

    public void InitWaittingUI()
    {
        m_leftGroupInfo.InitGroupInfoUI(CatWalkBattleData.LeftDanceGroupInfo);
        m_rightGroupInfo.InitGroupInfoUI(CatWalkBattleData.RightDanceGroupInfo);
    }

    public void ReleaseWaittingUI()
    {
        m_leftGroupInfo.ReleaseGroupInfoUI();
        m_rightGroupInfo.ReleaseGroupInfoUI();
    }
}
