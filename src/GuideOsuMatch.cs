/*
 * Coordinates the OSU guide scene. It holds a static instance set in Awake and cleared in
 * OnDestroy, owns an added AudioSource for the guide music, and moves the camera and the main
 * player between the NPC's and the player's show dances. StartMatch focuses the player and starts
 * the bubble round, the last bubble calls PlayerShowDance, and the two FinishShowDance handlers
 * clear the bonus effect, return the camera to the no-focus view and set the description text.
 * PlayGuideMusic is a coroutine that loads and plays the track; ReleaseMusic stops and frees it.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.SystemSetting;

using UnityEngine;

//////////////////////////////////////////////////////////////////////////
/// 引导OSU匹配
//////////////////////////////////////////////////////////////////////////
public class GuideOsuMatch : MonoBehaviour
{
    [SerializeField, SetProperty("UI控制")]
    private GuideOsuUI_Control m_Control;

    [SerializeField, SetProperty("动画控制")]
    private GuideOsuAnimation m_GuideAni;

    private AudioSource m_Audio;
    private void InitGuideAudioSource()
    {
        m_Audio = gameObject.AddComponent<AudioSource>();
        m_Audio.volume = 1;
        m_Audio.pitch = 1;
    }

    private MusicLoader m_MusicLoader;

    private static GuideOsuMatch m_GuideOsuMatch = null;
    public static GuideOsuMatch Instance
    {
        get { return m_GuideOsuMatch; }
    }
    void Awake()
    {
        m_GuideOsuMatch = this;
        InitGuideAudioSource();
        SetCamera(null);
    }

    void OnDestroy()
    {
        m_GuideOsuMatch = null;
    }

    void Update()
    {
        // Only acts while a clip is playing; once its time passes 165 seconds Play is called
        // again, and after ReleaseMusic clears the clip nothing is restarted.
        if (m_Audio.clip != null && m_Audio.isPlaying)
        {
            if (m_Audio.time > 165)
            {
                m_Audio.Play();
            }
        }
    }

    //设置镜头,传NULL时为OnChart
    private void SetCamera(Transform trans)
    {
        // Does nothing when no scene behaviour is current.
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

    //NPC舞蹈收尾,播放提示等等
    private void NpcFinishShowDance(AnimationEvent aniEvent)
    {
        // Sends with DontRequireReceiver, so a missing handler on the NPC raises no error.
        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);

        //镜头OnChart
        SetCamera(null);

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // Moves the player from the side spot set in NpcShowDance to (-1, 0, -1).
            player.cachedTransform.localPosition = new Vector3(-1, 0, -1);
        }
        else
        {
            Debug.LogError("GuideOsuMatch NpcFinishShowDance, PlayerBase can not be null.");
        }

        //显示空文字
        m_Control.SetDescripIndex(2);
    }

    //PLAYER舞蹈收尾,播放提示等等
    private void PlayerFinishShowDance(AnimationEvent aniEvent)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.SendMessage("OnBonusEffect", ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideOsuMatch PlayerFinishShowDance, PlayerBase can not be null.");
        }

        //镜头OnChart
        SetCamera(null);

        //显示等待文字
        m_Control.SetDescripIndex(0);
    }

    //播放音乐
    public IEnumerator PlayGuideMusic()
    {
        m_MusicLoader = new MusicLoader(SystemManager.SysMgr.m_GuideMusic, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        // The loader's steps run one per frame; what the loader yields is discarded, so it is not
        // waited on as a Unity yield instruction.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The loader was just assigned, so this is null only if ReleaseMusic ran while loading.
        if (m_MusicLoader != null)
        {
            //检测可播放性
            while (m_MusicLoader.audioClip == null || m_MusicLoader.audioClip.isReadyToPlay == false)
            {
                yield return null;
            }
            m_Audio.clip = m_MusicLoader.audioClip;
            m_Audio.Play();
        }
        else
        {
            ReleaseMusic();
        }
        yield break;
    }

    public void ReleaseMusic()
    {
        // Stops playback first, so the clip is not playing when it is destroyed below.
        m_Audio.Stop();

        //释放AudileoLoader
        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }

        if (m_Audio.clip != null)
        {
            UnityEngine.Object.Destroy(m_Audio.clip);
            m_Audio.clip = null;
        }
    }

    //开始匹配
    public void StartMatch(byte round)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            //将镜头置于Player
            SetCamera(player.cachedTransform);
        }
        else
        {
            Debug.LogError("GuideOsuMatch StartMatch, PlayerBase can not be null.");
        }

        //播放动画
        m_GuideAni.StartRound(round);
    }

    //NPCSHOWDANCE
    public void NpcShowDance()
    {
        //镜头在NPCSHOWDANCE
        SetCamera(CommonLogicData.NpcPlayer.cachedTransform);

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            //玩家置于侧面
            player.cachedTransform.localPosition = new Vector3(-3, 0, -1);
        }
        else
        {
            Debug.LogError("GuideOsuMatch NpcShowDance, PlayerBase can not be null.");
        }

        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
        CommonLogicData.NpcPlayer.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    //PLAYERSSHOWDANCE
    public void PlayerShowDance()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // Called by GuideOsuAnimation after the last bubble of a round; sets the Lv5 bonus
            // effect before the dance starts.
            player.SendMessage("OnBonusEffect", ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
            player.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideOsuMatch PlayerShowDance, PlayerBase can not be null.");
        }
    }
}
