/*
 * Drives the panel for one storey of a dance group challenge. InitChallengeInfo and
 * RefreshChallengeInfo first clear everything and store the storey. They then set the buttons by
 * storey state and the player's position, fill the target text and progress bar, and start a
 * coroutine that loads the reward list, level sprite, and mode and music textures. Init fills the
 * default logo set and sets up the board, while Refresh fills the other logo set and plays the
 * effect FSM when loading finishes. Loaded texture names are remembered so that ClearChallengeInfo
 * can release them.
 */
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Music;
using System.Collections;
using UnityEngine;

public class DanceGroup_ChallengeInfo : MonoBehaviour
{
    public DanceGroup_ChallengeInfo()
    {
    }

    /// <summary>
    /// 当前面板显示的舞段信息
    /// </summary>
    public ChallengeStoreyWholeInfo CurStoreyInfo
    {
        get
        {
            return m_CurStoreyInfo;
        }
    }

    #region 面板，奖励，Logo更新

    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitChallengeInfo(ChallengeStoreyWholeInfo storeyInfo)
    {
        // 先清空数据
        ClearChallengeInfo();

        // A null storey leaves the panel in the cleared state, with m_CurStoreyInfo null.
        if (storeyInfo != null)
        {
            m_CurStoreyInfo = storeyInfo;
            ArrangeBtn();
            SetTargetInfo();
            SetStageInfo();
            // Only the initial path sets up the board; a refresh leaves it as it was.
            m_Board.InitBoard(storeyInfo.m_nStoreyIndex);
        }
    }

    /// <summary>
    /// Same steps as InitChallengeInfo, but without the board, and it uses the effect stage path
    /// (RefreshStageInfo) instead of choosing between the not-started and default stage.
    /// </summary>
    public void RefreshChallengeInfo(ChallengeStoreyWholeInfo storeyInfo)
    {
        ClearChallengeInfo();

        if (storeyInfo != null)
        {
            m_CurStoreyInfo = storeyInfo;
            ArrangeBtn();
            SetTargetInfo();
            RefreshStageInfo();
        }
    }

    public void RefreshAdditional(ushort newAdditional)
    {
        // Only the label changes; m_CurStoreyInfo keeps its old m_nAdditional, so a later
        // SetTargetInfo shows the stored value again. The update is ignored unless the storey is
        // ON_GOING.
        if (m_CurStoreyInfo != null && m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.ON_GOING)
        {
            m_LabelAdditional.text = "+" + newAdditional.ToString() + "%";
        }
    }

    /// <summary>
    /// Like RefreshAdditional, this updates only the label, for example "3/5", and only while
    /// ON_GOING; the stored m_nCurChance is not changed.
    /// </summary>
    public void RefreshChance(ushort curChance, ushort maxChance)
    {
        if (m_CurStoreyInfo != null && m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.ON_GOING)
        {
            m_LabelChance.text = curChance.ToString() + "/" + maxChance.ToString();
        }
    }

    /// <summary>
    /// 清空显示数据
    /// </summary>
    public void ClearChallengeInfo()
    {
        // Stops any pending stage load first, so it cannot assign a texture or overwrite an atlas
        // name after this clear has released it.
        StopAllCoroutines();

        m_CurStoreyInfo = null;
        m_RewardList.ClearAllItem();

        m_BtnInspire.isEnabled = false;
        m_BtnChance.isEnabled = false;
        m_BtnPerpare.gameObject.SetActive(false);
        m_BtnOpen.gameObject.SetActive(false);
        m_GoActiveValue.SetActive(false);
        m_BtnChallenge.gameObject.SetActive(false);
        m_GoChallenge.SetActive(true);

        m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TargetContent_Empty");
        m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty, "???", "???", "0.00");
        m_LabelAdditional.text = "+0%";
        m_LabelActiveValue.text = string.Empty;
        m_LabelChance.text = string.Empty;

        // After clearing, only the default mode and music placeholders are visible; every level
        // sprite and the non-default logos stay hidden until a stage load turns them on.
        m_SpriteLevelDefault.gameObject.SetActive(false);
        m_SpriteModeDefault.gameObject.SetActive(true);
        m_SpriteMusicDefault.gameObject.SetActive(true);

        m_SpriteLevel.gameObject.SetActive(false);
        m_SpriteMode.gameObject.SetActive(false);
        m_SpriteMusic.gameObject.SetActive(false);

        m_GoNotStart.SetActive(false);
        m_GoNoEffect.SetActive(false);
        m_GoEffect.SetActive(false);

        // Releases the textures recorded by LoadMode and LoadMusic, then empties the names so that
        // a second clear does not release them again.
        if (!string.IsNullOrEmpty(m_strModeAtlasName))
        {
            IconLoader.ReleaseTexture(m_strModeAtlasName, null);
            m_strModeAtlasName = string.Empty;
        }

        if (!string.IsNullOrEmpty(m_strMusicAtlasName))
        {
            IconLoader.ReleaseTexture(m_strMusicAtlasName, null);
            m_strMusicAtlasName = string.Empty;
        }
    }

    /// <summary>
    /// Chooses which buttons and objects are visible from the storey state. At NOT_START, a Leader
    /// or ViceLeader sees the open button and the active value, and any other member sees the
    /// prepare button. At ON_GOING the inspire and chance buttons are enabled and the challenge
    /// button is shown. A state outside these three keeps the layout left by ClearChallengeInfo.
    /// </summary>
    void ArrangeBtn()
    {
        if (m_CurStoreyInfo != null)
        {
            // 用来显示自己帮会的活动值
            m_LabelActiveValue.text = SystemTips.GetTipsContent("Challenge_ActiveValue", string.Empty,
                m_CurStoreyInfo.m_nActiveValue.ToString(), MyDanceGroupData.m_MyGroupInfo.m_nDanceGroupActiveValue.ToString());
            if (m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.NOT_START)
            {
                m_BtnInspire.isEnabled = false;
                m_BtnChance.isEnabled = false;
                if (MyDanceGroupData.m_MyPosition == (byte)PrideLor.Client.Common.PositionLev.Leader
                    || MyDanceGroupData.m_MyPosition == (byte)PrideLor.Client.Common.PositionLev.ViceLeader)
                {
                    m_BtnOpen.gameObject.SetActive(true);
                    m_GoActiveValue.SetActive(true);
                    m_BtnPerpare.gameObject.SetActive(false);
                    m_BtnChallenge.gameObject.SetActive(false);
                    m_GoChallenge.SetActive(false);
                    m_LabelChance.text = string.Empty;
                }
                else
                {
                    m_BtnOpen.gameObject.SetActive(false);
                    m_GoActiveValue.SetActive(false);
                    m_BtnPerpare.gameObject.SetActive(true);
                    m_BtnChallenge.gameObject.SetActive(false);
                    m_GoChallenge.SetActive(false);
                    m_LabelChance.text = string.Empty;
                }
            }
            else if (m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.ON_GOING)
            {
                m_BtnInspire.isEnabled = true;
                m_BtnChance.isEnabled = true;
                m_BtnOpen.gameObject.SetActive(false);
                m_GoActiveValue.SetActive(false);
                m_BtnPerpare.gameObject.SetActive(false);
                m_BtnChallenge.gameObject.SetActive(true);
                m_GoChallenge.SetActive(false);

                // Shows the current and maximum chances, for example 2 and 5 give "2/5".
                m_LabelChance.text = m_CurStoreyInfo.m_nCurChance.ToString() + "/" + m_CurStoreyInfo.m_nMaxChance.ToString();
            }
            else if (m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.COMPLETED)
            {
                m_BtnInspire.isEnabled = false;
                m_BtnChance.isEnabled = false;
                m_BtnOpen.gameObject.SetActive(false);
                m_GoActiveValue.SetActive(false);
                m_BtnPerpare.gameObject.SetActive(false);
                m_BtnChallenge.gameObject.SetActive(false);
                m_GoChallenge.SetActive(true);
                m_LabelChance.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Fills the target description, score progress, bonus label and bar. A NOT_START storey gets
    /// the "???" placeholders with progress "0.00" and a hidden bar.
    /// </summary>
    void SetTargetInfo()
    {
        if (m_CurStoreyInfo != null)
        {
            float nProgress = 0f;
            if (m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.NOT_START)
            {
                m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TargetContent_Empty");
                m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty, "???", "???", nProgress.ToString("F2"));
                m_LabelAdditional.text = "+0%";
                m_SpriteTargetBar.gameObject.SetActive(false);
            }
            else
            {
                // A target type other than these two keeps the empty target text set by
                // ClearChallengeInfo.
                if (m_CurStoreyInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.TOTAL_SCORE)
                {
                    m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_TotalScore", string.Empty, m_CurStoreyInfo.m_nTargetScore.ToString());
                }
                else if (m_CurStoreyInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.PERFECT_COUNT)
                {
                    m_LabelTarget.text = SystemTips.GetTipsContent("Challenge_PerfectCount", string.Empty, m_CurStoreyInfo.m_nTargetScore.ToString());
                }

                // Progress is the plain ratio, formatted to two places: a score of 1500 against
                // 2000 gives "0.75", and a score above the target gives a value over 1.
                nProgress = (float)(m_CurStoreyInfo.m_nCurrentScore) / m_CurStoreyInfo.m_nTargetScore;
                m_LabelTargetScore.text = SystemTips.GetTipsContent("Challenge_TargetScore", string.Empty,
                    m_CurStoreyInfo.m_nCurrentScore.ToString(), m_CurStoreyInfo.m_nTargetScore.ToString(), nProgress.ToString("F2"));
                m_LabelAdditional.text = "+" + m_CurStoreyInfo.m_nAdditional.ToString() + "%";

                ShowTargetBar(m_CurStoreyInfo.m_nCurrentScore, m_CurStoreyInfo.m_nTargetScore);
            }
        }
    }

    /// <summary>
    /// Scales the bar in x to the share of the target reached, clamped at full length; the y scale
    /// is fixed at 16. For example, with a length of 300, a score of 1500 of 2000 gives 225, and
    /// 2500 of 2000 is clamped to 2000, giving 300.
    /// </summary>
    void ShowTargetBar(uint curScore, uint targetScore)
    {
        if (targetScore > 0)
        {
            if (curScore >= targetScore)
            {
                curScore = targetScore;
            }

            float xScale = (float)(curScore) / targetScore * m_nTargetBarLength;

            // A score of zero hides the bar instead of drawing it at zero width.
            if (xScale > 0f)
            {
                m_SpriteTargetBar.gameObject.SetActive(true);
                m_SpriteTargetBar.cachedTransform.localScale = new Vector3(xScale, 16f, 1f);
            }
            else
            {
                m_SpriteTargetBar.gameObject.SetActive(false);
            }
        }
        else
        {
            // A zero target would divide by zero above, so the bar is hidden and an error is
            // logged.
            m_SpriteTargetBar.gameObject.SetActive(false);
            Debug.LogError("Target Score can not be 0 !");
        }

    }
    #endregion

    /// <summary>
    /// A not-started storey shows the not-started object and loads only the reward list. Any other
    /// state starts LoadStage into the default logos. Stopping coroutines first keeps two loads
    /// from writing the shared atlas name fields at the same time.
    /// </summary>
    void SetStageInfo()
    {
        if (m_CurStoreyInfo != null)
        {
            if (m_CurStoreyInfo.m_nStoreyState == (ushort)DanceGroupChallengeStoreyState.NOT_START)
            {
                m_GoEffect.SetActive(false);
                m_GoNoEffect.SetActive(false);
                m_GoNotStart.SetActive(true);
                StopAllCoroutines();

                LoadReward();
            }
            else
            {
                m_GoEffect.SetActive(false);
                m_GoNotStart.SetActive(false);
                m_GoNoEffect.SetActive(true);
                StopAllCoroutines();
                StartCoroutine(LoadStage());
            }
        }
    }

    /// <summary>
    /// Used by the refresh path: it shows the effect object and loads into the non-default logos
    /// through RefreshStage.
    /// </summary>
    void RefreshStageInfo()
    {
        if (m_CurStoreyInfo != null)
        {
            m_GoEffect.SetActive(true);
            m_GoNotStart.SetActive(false);
            m_GoNoEffect.SetActive(false);
            StopAllCoroutines();
            StartCoroutine(RefreshStage());
        }
    }

    /// <summary>
    /// Maps levels 1, 2 and 3 to sprite names; any other level returns an empty name.
    /// </summary>
    string GetSpriteNameByLevel(byte level)
    {
        string spName = string.Empty;

        if (level == 1)
        {
            spName = "slt_jd";
        }
        else if (level == 2)
        {
            spName = "slt_pt";
        }
        else if (level == 3)
        {
            spName = "slt_kn";
        }

        return spName;
    }

    /// <summary>
    /// Loads the reward list, then the mode texture, then the music texture, one after the other. A
    /// loading object is shown while each texture loads, and the "play" event is sent to the effect
    /// FSM only after both have finished.
    /// </summary>
    IEnumerator RefreshStage()
    {
        IEnumerator itor = null;

        if (m_CurStoreyInfo != null)
        {
            LoadReward();

            m_SpriteLevel.gameObject.SetActive(true);

            string tempSpName = GetSpriteNameByLevel(m_CurStoreyInfo.m_nLevel);
            m_SpriteLevel.spriteName = tempSpName;


            m_SpriteMode.gameObject.SetActive(false);
            m_ModeLoadingTexture.SetActive(true);
            itor = LoadMode(m_CurStoreyInfo.m_nMode, m_SpriteMode);
            // The inner loader is stepped by hand, with one frame yielded per step; any value the
            // inner coroutine yields is dropped rather than waited on.
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_SpriteMode.gameObject.SetActive(true);
            m_ModeLoadingTexture.SetActive(false);

            m_SpriteMusic.gameObject.SetActive(false);
            m_MusicLoadingTexture.SetActive(true);

            itor = LoadMusic(m_CurStoreyInfo.m_nMusicID, m_SpriteMusic);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_SpriteMusic.gameObject.SetActive(true);
            m_MusicLoadingTexture.SetActive(false);

            m_FsmEffect.SendEvent("play");
        }
    }

    /// <summary>
    /// Does the same as RefreshStage but on the default sprite set, and sends no FSM event at the
    /// end.
    /// </summary>
    IEnumerator LoadStage()
    {
        IEnumerator itor = null;

        if (m_CurStoreyInfo != null)
        {
            LoadReward();

            m_SpriteLevelDefault.gameObject.SetActive(true);

            string tempSpName = GetSpriteNameByLevel(m_CurStoreyInfo.m_nLevel);
            m_SpriteLevelDefault.spriteName = tempSpName;

            // Mode
            m_ModeDefaultLoadingTexture.SetActive(true);
            m_SpriteModeDefault.gameObject.SetActive(false);

            itor = LoadMode(m_CurStoreyInfo.m_nMode, m_SpriteModeDefault);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_ModeDefaultLoadingTexture.SetActive(false);
            m_SpriteModeDefault.gameObject.SetActive(true);

            m_MusicDefaultLoadingTexture.SetActive(true);
            m_SpriteMusicDefault.gameObject.SetActive(false);

            itor = LoadMusic(m_CurStoreyInfo.m_nMusicID, m_SpriteMusicDefault);
            while (itor.MoveNext())
            {
                yield return null;
            }

            m_MusicDefaultLoadingTexture.SetActive(false);
            m_SpriteMusicDefault.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Looks up the model by id and records its icon name in m_strModeAtlasName before loading.
    /// Because the name is recorded first, a clear during the load still releases that texture. If
    /// the model info or the texture is missing, only an error is logged and the texture's previous
    /// mainTexture stays.
    /// </summary>
    IEnumerator LoadMode(byte mode, UITexture sprite)
    {
        CModelInfo tempModeInfo = ModelDataMgr.GetModelByID(mode);

        if (tempModeInfo != null)
        {
            m_strModeAtlasName = tempModeInfo.m_strChooseMusicIcon;

            IEnumerator itor = IconLoader.LoadTextureSync(m_strModeAtlasName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            Texture gtTex = IconLoader.GetTexture(m_strModeAtlasName);
            if (gtTex != null)
            {
                sprite.mainTexture = gtTex;
            }
            else
            {
                Debug.LogError("Texture is not exist! Texture name : " + m_strModeAtlasName);
            }
        }
        else
        {
            Debug.LogError("ModeInfo is not exist! ModeID: " + mode);
        }
    }

    /// <summary>
    /// Loads the music icon in the same way as LoadMode, recording the name in m_strMusicAtlasName
    /// first. When the texture is missing, the error message names the info's m_strAtlas field, not
    /// the icon that was loaded.
    /// </summary>
    IEnumerator LoadMusic(ushort musicID, UITexture sprite)
    {
        CMusicInfo tempMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(musicID);

        if (tempMusicInfo != null)
        {
            m_strMusicAtlasName = tempMusicInfo.m_strIcon;
            IEnumerator itor = IconLoader.LoadTextureSync(m_strMusicAtlasName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            Texture gtTex = IconLoader.GetTexture(m_strMusicAtlasName);
            if (gtTex != null)
            {
                sprite.mainTexture = gtTex;
            }
            else
            {
                Debug.LogError("Atlas is not exist! Atlas name : " + tempMusicInfo.m_strAtlas);
            }
        }
        else
        {
            Debug.LogError("MusicInfo is not exist! MusicID: " + musicID);
        }
    }

    /// <summary>
    /// 加载奖励列表
    /// </summary>
    void LoadReward()
    {
        if (m_CurStoreyInfo != null)
        {
            m_RewardList.InitRewardList(m_CurStoreyInfo.m_ListReward);
        }
    }

    #region 变量定义

    [SerializeField]
    DanceGroup_ChallengeRewardList m_RewardList;

    [SerializeField]
    DanceGroup_ChallengeBoard m_Board;

    // Target
    [SerializeField]
    UILabel m_LabelTarget;	// 目标

    [SerializeField]
    UILabel m_LabelTargetScore;	// 目标进度

    [SerializeField]
    UILabel m_LabelAdditional;

    [SerializeField]
    UILabel m_LabelActiveValue;

    [SerializeField]
    UILabel m_LabelChance;

    [SerializeField]
    UISprite m_SpriteTargetBar;

    /// <summary>
    /// Bar x scale at 100 percent progress; ShowTargetBar scales it by the share of the target
    /// reached.
    /// </summary>
    [SerializeField]
    float m_nTargetBarLength = 0;

    // Logo
    [SerializeField]
    UISprite m_SpriteLevel;

    [SerializeField]
    UISprite m_SpriteLevelDefault;

    [SerializeField]
    UITexture m_SpriteMode;

    [SerializeField]
    UITexture m_SpriteModeDefault;

    [SerializeField]
    UITexture m_SpriteMusic;

    [SerializeField]
    UITexture m_SpriteMusicDefault;

    // Loading
    [SerializeField]
    GameObject m_ModeLoadingTexture;

    [SerializeField]
    GameObject m_ModeDefaultLoadingTexture;

    [SerializeField]
    GameObject m_MusicLoadingTexture;

    [SerializeField]
    GameObject m_MusicDefaultLoadingTexture;

    // Button
    [SerializeField]
    UIImageButton m_BtnInspire;

    [SerializeField]
    UIImageButton m_BtnChance;

    [SerializeField]
    UIImageButton m_BtnPerpare;

    [SerializeField]
    UIImageButton m_BtnOpen;

    [SerializeField]
    UIImageButton m_BtnChallenge;

    [SerializeField]
    GameObject m_GoChallenge;

    [SerializeField]
    GameObject m_GoActiveValue;

    // Stage
    [SerializeField]
    GameObject m_GoNotStart;

    [SerializeField]
    GameObject m_GoNoEffect;

    [SerializeField]
    GameObject m_GoEffect;

    [SerializeField]
    PlayMakerFSM m_FsmEffect;

    /// <summary>
    /// Names of the textures currently held by this panel; an empty string means none is held and
    /// nothing needs releasing.
    /// </summary>
    string m_strModeAtlasName = string.Empty;
    string m_strMusicAtlasName = string.Empty;

    /// <summary>
    /// Set by InitChallengeInfo and RefreshChallengeInfo and nulled by ClearChallengeInfo; every
    /// update method checks it first.
    /// </summary>
    ChallengeStoreyWholeInfo m_CurStoreyInfo = null;
    #endregion
}
