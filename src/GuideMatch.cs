/*
 * Drives the tutorial match scene as a per-scene singleton. It loops the tutorial background
 * music, points the camera at the NPC or main player, shows the round animation and reports each
 * outcome to GuideUI_Control through SetDescripIndex. GuideUI_Control calls PrepareMatch on show,
 * NpcShowDance for the demonstration and StartMatch with rounds 1 to 3. StartMatch stores the
 * round in m_RoundIndex, which the PlayerMiss and PlayerDone coroutines read to choose the next
 * text index. NpcFinishShowDance and PlayerFinishShowDance take AnimationEvent arguments and end
 * the dance sequences by clearing bonus effects and camera focus.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Logic;

public class GuideMatch : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null whenever no GuideMatch is alive.
    /// </summary>
    static GuideMatch m_GuideMatch = null;
    public static GuideMatch Instance
    {
        get { return m_GuideMatch; }
    }

    [SerializeField]
    private GuideUI_Control m_Control;
    [SerializeField]
    private GuideAnimation m_GuideAni;

    private AudioSource m_Audio;

    private PrideLor.Client.Loader.MusicLoader m_MusicLoader;

    /// <summary>
    /// Round number stored by StartMatch; PlayerMiss and PlayerDone read it later, so StartMatch
    /// must run before them.
    /// </summary>
    private int m_RoundIndex;

    void Awake()
    {
        m_GuideMatch = this;

        InitGuideAudioSource();

        SetCamera(null);
    }

    void OnDestroy()
    {
        m_GuideMatch = null;
    }

    void Update()
    {
        // Loops the music by hand: once playback passes 165 seconds the clip restarts from the
        // beginning.
        if (m_Audio.clip != null)
        {
            //重复播放当前的音效
            if (m_Audio.isPlaying && m_Audio.time > 165f)
                m_Audio.Play();
        }
    }

    void InitGuideAudioSource()
    {
        // The AudioSource is added in Awake, so Update, PlayGuideMusic and ReleaseMusic use
        // m_Audio without a null check.
        m_Audio = this.gameObject.AddComponent<AudioSource>();

        m_Audio.volume = 1;
        m_Audio.pitch = 1;
    }

    void SetCamera(Transform trans)
    {
        // A null trans releases camera focus; with no current scene behaviour the call does
        // nothing.
        if (CSceneBehaviour.Current != null)
        {
            if (trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }

    #region 动画消息函数
    /// <summary>
    /// Moves the main player from the (-3,0,-1) spot set by NpcShowDance to (-1,0,-1) and moves the
    /// tutorial text on to index 2.
    /// </summary>
    void NpcFinishShowDance(AnimationEvent aniEvent)
    {
        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", PrideLor.Client.Common.ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);

        SetCamera(null);

        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.cachedTransform.localPosition = new Vector3(-1f, 0f, -1f);
        }
        else
        {
            Debug.LogError("GuideMatch NpcFinishShowDance, PlayerBase can not be null.");
        }

        m_Control.SetDescripIndex(2);
    }

    /// <summary>
    /// Unlike NpcFinishShowDance, the player's position is left as it is; the text moves to index
    /// 20.
    /// </summary>
    void PlayerFinishShowDance(AnimationEvent aniEvent)
    {
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.SendMessage("OnBonusEffect", PrideLor.Client.Common.ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideMatch PlayerFinishShowDance, PlayerBase can not be null.");
        }

        SetCamera(null);

        m_Control.SetDescripIndex(20);
    }
    #endregion

    #region 播放新手背景音效
    public IEnumerator PlayGuideMusic()
    {
        PrideLor.Client.Network.SystemSetting.SystemManager sysMgr = PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr;

        m_MusicLoader = new PrideLor.Client.Loader.MusicLoader(sysMgr.m_GuideMusic, 
            PrideLor.Client.Common.CommonValue.AudioExtensionType, PrideLor.Client.Common.CommonValue.AudioType);

        // The loader's enumerator is stepped by hand, yielding one frame per step, so loading runs
        // inside this coroutine and the caller must start PlayGuideMusic as a coroutine.
        IEnumerator tor = m_MusicLoader.LoadMusicSync(false);
        while (tor.MoveNext())
            yield return null;

        if (m_MusicLoader != null)
        {
            // Waits frame by frame until the loaded clip reports it is ready before assigning and
            // playing it.
            while(!m_MusicLoader.audioClip.isReadyToPlay)
                yield return null;

            m_Audio.clip = m_MusicLoader.audioClip;
            m_Audio.Play();
        }
        else
        {
            ReleaseMusic();
        }
    }

    public void ReleaseMusic()
    {
        // Playback stops before the clip is destroyed; the loader is released and nulled so a
        // second call skips it.
        m_Audio.Stop();

        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }

        if (m_Audio.clip != null)
        {
            GameObject.Destroy(m_Audio.clip);
            m_Audio.clip = null;
        }
    }
    #endregion

    #region GuideMatch
    public void PrepareMatch()
    {
        // The animation is prepared and then hidden until StartMatch shows it again.
        m_GuideAni.OnMatchPrepare();

        m_GuideAni.gameObject.SetActive(false);
    }

    public void StartMatch(int index)
    {
        m_RoundIndex = index;

        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            SetCamera(gtMainPlayer.cachedTransform);
        }
        else
        {
            Debug.LogError("GuideMatch StartMatch,PlayerBase can not be null.");
        }

        m_GuideAni.gameObject.SetActive(true);

        // Any index other than 1 to 3 shows the animation object but starts no round.
        if (m_RoundIndex == 1)
            m_GuideAni.FirstRound();
        else if (m_RoundIndex == 2)
            m_GuideAni.SecondRound();
        else if (m_RoundIndex == 3)
            m_GuideAni.ThirdRound();
    }

    public void NpcShowDance()
    {
        SetCamera(CommonLogicData.NpcPlayer.cachedTransform);

        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.cachedTransform.localPosition = new Vector3(-3f, 0f, -1f);
        }
        else
        {
            Debug.LogError("GuideMatch NpcShowDance, PlayerBase can not be null.");
        }

        // DontRequireReceiver means no error is raised when the NPC has no matching handler; this
        // object is passed to OnShowDance.
        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", PrideLor.Client.Common.ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
        CommonLogicData.NpcPlayer.SendMessage("OnShowDance", this.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public IEnumerator PlayerMiss()
    {
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.SendMessage("OnPlayerMiss", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideMatch PlayerMiss, PlayerBase can not be null.");
        }

        // Waits half a second before hiding the round animation and showing the retry text, e.g. a
        // miss in round 2 leads to index 18.
        yield return new WaitForSeconds(0.5f);

        m_GuideAni.gameObject.SetActive(false);

        SetCamera(null);

        if(m_RoundIndex == 1)
            m_Control.SetDescripIndex(13);
        else if (m_RoundIndex == 2)
            m_Control.SetDescripIndex(18);
        else if (m_RoundIndex == 3)
            m_Control.SetDescripIndex(21);
    }

    public IEnumerator PlayerDone()
    {
        // Only round 3 ends with the player's dance; rounds 1 and 2 go straight to their result
        // text (12 and 17), while round 3 sets no text here and keeps the camera focus.
        if (m_RoundIndex == 3)
        {
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (gtMainPlayer != null)
            {
                gtMainPlayer.SendMessage("OnBonusEffect", PrideLor.Client.Common.ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
                gtMainPlayer.SendMessage("OnShowDance", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        yield return new WaitForSeconds(0.5f);

        m_GuideAni.gameObject.SetActive(false);

        if (m_RoundIndex == 1)
        {
            SetCamera(null);
            m_Control.SetDescripIndex(12);
        }
        else if (m_RoundIndex == 2)
        {
            SetCamera(null);
            m_Control.SetDescripIndex(17);
        }
    }
    #endregion
}
