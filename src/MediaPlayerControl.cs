/*
 * Runs a persistent music player that loads tracks one at a time, plays them on an AudioSource it
 * adds to itself, and drives a progress bar and a scrolling title every frame. Global messages
 * attach it to a transform, detach it, and start, stop, pause or resume it. Button handlers cover
 * play, pause, previous, next and single-loop. All playback goes through the PlayMusic coroutine,
 * which releases the old track, loads the new one, waits for its clip to be ready and only then
 * records it as current. MediaPlayerData.PlayMusic is shared state: it gates whether anything
 * plays, and pauses clear it.
 */
using UnityEngine;
using System.Collections;

using HutongGames.PlayMaker;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;

public class MediaPlayerControl : MonoBehaviour 
{	
	/// <summary>
	/// Used by SetState. Playing and Pausing swap which of the play and pause buttons is visible,
	/// while LoadingBegin and LoadingEnd disable and then re-enable all four buttons.
	/// </summary>
	enum MediaState : byte
	{
		Playing = 0,
		Pausing,
		LoadingBegin,
		LoadingEnd
	}
	
	[SerializeField]
	private Transform totalProgress = null;
	[SerializeField]
	private Transform currentProgress = null;
	[SerializeField]
	private Transform progressPoint = null;
	[SerializeField]
	private UILabel musicName = null;
	[SerializeField]
	private UIImageButton btnPlay = null;
	[SerializeField]
	private UIImageButton btnPause = null;
	[SerializeField]
	private UIImageButton btnPrevious = null;
	[SerializeField]
	private UIImageButton btnNext = null;
	[SerializeField]
	private Transform playerPanel = null;
	[SerializeField]
	private Transform m_MediaParentTran = null;
	[SerializeField]
	private PlayMakerFSM m_PlayMakerFSM = null;

	/// <summary>
	/// Playback fraction seen on the previous frame, which Update uses to turn the absolute
	/// position into a per-frame step; 0 means no frame has been seen since the last reset.
	/// </summary>
	private float m_fDeltaRate = 0f;
	/// <summary>
	/// Title width in local units (text size times x scale), set in ResetMusicNamePos.
	/// </summary>
	private float m_fLineWidth = 0f;
	/// <summary>
	/// Distance the title still has to scroll left before it wraps back to the right edge of the
	/// clip area.
	/// </summary>
	private float m_fDeltaWidth = 0f;

	private AudioSource m_Audio = null;
	private MusicLoader m_MusicLoader = null;
	private CMusicInfo m_CurPlayMusic = null;
    /// <summary>
    /// True while a track is meant to be playing; when false, Update neither advances progress nor
    /// scrolls the title.
    /// </summary>
    private bool m_bIsPlay = false;

    /// <summary>
    /// Repeat the current track instead of advancing when it ends.
    /// </summary>
    private bool m_bSingleLoop = false;
    /// <summary>
    /// Set when PlayMusic actually starts playback and cleared by the pause button; in single-loop
    /// mode StartMusic and AttachToPlay restart the track only when it is set.
    /// </summary>
    private bool m_bSingleLoopPlay = false;

    /// <summary>
    /// Marks that the MEDIA_PLAYER_PAUSE message paused playback, so MEDIA_PLAYER_RESUME resumes
    /// only what that message paused.
    /// </summary>
    private bool m_bHasPauseExternal = false;

	private AudioClip mMusciClip; //音乐文件
	
    #region //UNTIY自动函数
    void Awake()
    {
		// The player survives scene loads, so the listeners added below stay registered until
		// OnDestroy removes them.
		DontDestroyOnLoad(gameObject);
		
		m_Audio = gameObject.AddComponent<AudioSource>();
		m_Audio.loop = false;
		
		MediaPlayerData.PlayMusic = true;

        GlobalFunc.SetFont(gameObject);

		// Home position that DettachToStop returns the player to.
		mOriPosition = m_MediaParentTran.position;
		
		Messenger<Transform>.AddListener("MEDIA_PLAYER_ATTACH", AttachMedia);
		Messenger.AddListener("MEDIA_PLAYER_DEATTACH", DettachMedia);
		Messenger.AddListener("MEDIA_PLAYER_START", StartMusic);
		Messenger.AddListener("MEDIA_PLAYER_STOP", StopMusic);
        Messenger.AddListener("MEDIA_PLAYER_PAUSE", Pause);
        Messenger.AddListener("MEDIA_PLAYER_RESUME", Resume);

    }
	
	void OnDestroy()
    {
        m_bHasPauseExternal = false;

		Messenger<Transform>.RemoveListener("MEDIA_PLAYER_ATTACH", AttachMedia);
		Messenger.RemoveListener("MEDIA_PLAYER_DEATTACH", DettachMedia);
		Messenger.RemoveListener("MEDIA_PLAYER_START", StartMusic);
		Messenger.RemoveListener("MEDIA_PLAYER_STOP", StopMusic);
        Messenger.RemoveListener("MEDIA_PLAYER_PAUSE", Pause);
        Messenger.RemoveListener("MEDIA_PLAYER_RESUME", Resume);
    }
	
    void Start()
    {
		// Start positions and scale are cached so ResetProgress and ResetMusicNamePos can restore
		// them for each new track.
		musicNameLocPos = musicName.cachedTransform.localPosition;
		progressPointLocPos = progressPoint.localPosition;
		progressBarLocPos = currentProgress.localPosition;
		progressBarLocScale = currentProgress.localScale;
    }
	
    void Update()
    {
		if(mMusciClip != null)
		{
	        if(m_bIsPlay)
	        {
        		if(MediaPlayerData.PlayMusic)
        		{
			        if(m_Audio.isPlaying)
			        {
                        // Example: 30 s into a 120 s clip the rate is 0.25; if the last frame saw
                        // 0.24, the bar advances by 0.01 of its length. The first frame after a
                        // reset moves by the whole rate because m_fDeltaRate is 0.
                        float rate = m_Audio.time/mMusciClip.length;
			            if(m_fDeltaRate == 0)
			            {
			                m_fDeltaRate = rate;
			            }
			            else
			            {
                            m_fDeltaRate = rate - m_fDeltaRate;
			            }

                        RefreshProgress(m_fDeltaRate);
			            m_fDeltaRate = rate;
			        }
			        else if(m_Audio.time == 0)
			        {				
						// A source that is not playing and has its time back at 0 is treated as a
						// finished track, while a paused source keeps its time. Single-loop
						// replays the same clip; otherwise the next track is requested.
						m_Audio.Stop();
				        ResetProgress();
				        if(m_bSingleLoop)
				        {
				            m_Audio.Play();
				        }
				        else
				        {
				            PlayNext();
				        }
			        }
        		}

		        // Title marquee that moves left at m_fSpeed units per second until the remaining
		        // distance is used up; at speed 20 with a 0.05 s frame the title moves 1 unit.
		        if(m_fDeltaWidth > 0)
		        {
		            float delta = m_fSpeed * Time.deltaTime;
					mTempVec = musicName.cachedTransform.localPosition;
					mTempVec.x = musicName.cachedTransform.localPosition.x - delta;
					musicName.cachedTransform.localPosition = mTempVec;
		            m_fDeltaWidth = m_fDeltaWidth - delta;
		        }
		        else if(m_fLineWidth > 0)
		        {
					// Wrap: the title is placed one clip width right of its start and then scrolls
					// text width plus clip width, so it enters from the right and leaves fully on
					// the left. For example, 150-wide text in a 200-wide clip scrolls 350 units,
					// taking 17.5 s at speed 20.
					mTempVec = musicName.cachedTransform.localPosition;
					mTempVec.x = musicNameLocPos.x + musicName.panel.clipRange.z;
					musicName.cachedTransform.localPosition = mTempVec;
		            m_fDeltaWidth = m_fLineWidth + musicName.panel.clipRange.z;
		        }
	        }
		}
    }
	
	private Vector3 musicNameLocPos = Vector3.zero;
	private Vector3 progressPointLocPos = Vector3.zero;
	private Vector3 progressBarLocPos = Vector3.zero;
	private Vector3 progressBarLocScale = Vector3.zero;
	private float m_fSpeed = 20.0f;
	
	private Vector3 mOriPosition = Vector3.zero;
	private Vector3 mTempVec = Vector3.zero;

    private void AttachMedia(Transform parentNode)
    {
		ResetFSMState();
		AttachToPlay(parentNode);
    }

    private void DettachMedia()
    {
		DettachToStop();
    }
	
	/// <summary>
	/// In single-loop mode the clip stays loaded so StartMusic can replay it; otherwise the loader
	/// and clip are released.
	/// </summary>
	private void StopMusic()
	{
	    if(m_bSingleLoop)
	    {
	        ResetProgress();
	        m_Audio.Stop();
	        m_bIsPlay = false;
	    }
	    else
	    {
	       ReleaseMusic();
	    }
	}
	
	private void StartMusic()
	{
        // Single-loop restarts the loaded clip with a reset bar and title, but only if it was
        // playing before and not paused by the button; otherwise the next track from
        // MediaPlayerData is loaded.
        if(m_bSingleLoop)
        {
            if(m_bSingleLoopPlay)
            {
		        ResetMusicNamePos();
		        ResetProgress();
		        m_Audio.Play();
		        m_bIsPlay = true;
            }
        }
        else
        {
            PlayNext();
		}
    }

    private void Pause()
    {
        // Only active playback is paused. Clearing PlayMusic stops Update advancing progress,
        // while m_bIsPlay stays true.
        if(m_bIsPlay)
        {
		    MediaPlayerData.PlayMusic = false;
		    m_bHasPauseExternal = true;  
		    PauseMusic();
        }
    }

    private void Resume()
    {
        // ResumeMusic replays the current track through PlayMusic, which skips loading for an
        // unchanged track. PlayMusic must already be true, or Play would not be called.
        if(m_bIsPlay && m_bHasPauseExternal)
        {
		    MediaPlayerData.PlayMusic = true;

		    ResumeMusic();
        }

        // Whenever an external pause was recorded, PlayMusic is restored and the flag cleared,
        // even if playback stopped in between.
        if(m_bHasPauseExternal)
        {
            MediaPlayerData.PlayMusic = true;
            m_bHasPauseExternal = false;
        }
    }

	private void AttachToPlay(Transform trans)
	{
		if(trans != null)
		{
			// Moves the whole player to the given transform's world position; a null transform
			// leaves it in place but can still start playback.
			m_MediaParentTran.position = trans.position;
			playerPanel.localPosition = Vector3.zero;
		}
		// Playback starts only if nothing is playing and PlayMusic allows it; in single-loop mode
		// the loaded clip is replayed only if it was playing before.
		if(!m_Audio.isPlaying)
		{
	        if(m_bSingleLoop)
	        {
	            if(MediaPlayerData.PlayMusic && m_bSingleLoopPlay)
	            {
        		    m_Audio.Play();
        		    m_bIsPlay = true;
                }
		    }
		    else if(MediaPlayerData.PlayMusic)
		    {
				PlayNext();
			}
		}
	}

	private void ResetFSMState()
	{
		// Sets the FSM's isHide variable to true on every attach; a missing variable is only
		// logged.
		FsmBool isHide = m_PlayMakerFSM.FsmVariables.FindFsmBool("isHide");
		if(isHide != null)
		{
			isHide.Value = true;
		}
		else
		{
			Debug.Log("MediaPlayerControl,ResetFSMState,FindFsmBool Fail,check isHide");
		}
	}

	private void DettachToStop()
	{
		// Only the position is restored; audio keeps playing.
		m_MediaParentTran.position = mOriPosition;
		playerPanel.localPosition = Vector3.zero;
	}

    private void RefreshProgress(float delta)
    {
		mTempVec = progressPoint.localPosition;
		// The full bar length is read from totalProgress's y scale, and the point moves by the
		// step times that length.
		mTempVec.x = progressPoint.localPosition.x + (delta * totalProgress.localScale.y);
		progressPoint.localPosition = mTempVec;
		
		mTempVec = currentProgress.localPosition;
		// The bar's centre moves by half the step while its y scale grows by the full step, so
		// with a centred pivot its starting end stays in place.
		mTempVec.x = currentProgress.localPosition.x + (delta * totalProgress.localScale.y)/2;
		currentProgress.localPosition = mTempVec;
		
		mTempVec = currentProgress.localScale;
		mTempVec.y = currentProgress.localScale.y + (delta * totalProgress.localScale.y);
		currentProgress.localScale = mTempVec;
    }
	
    private void ResetProgress()
    {
        // Zeroing the rate makes the next Update treat the current position as the first step.
        m_fDeltaRate = 0;
        progressPoint.localPosition = progressPointLocPos;
        currentProgress.localPosition = progressBarLocPos;
        currentProgress.localScale = progressBarLocScale;
    }

    private void ResetMusicNamePos()
    {
       	musicName.cachedTransform.localPosition = musicNameLocPos;
	
	    // The title width is relativeSize times the x scale, and scrolling restarts with the full
	    // width remaining.
	    Vector2 size = musicName.relativeSize;
	    m_fLineWidth = size.x * musicName.cachedTransform.localScale.x;
	    m_fDeltaWidth = m_fLineWidth;
    }
    #endregion
    
    #region //其他响应函数
    void OnCheckSingleLoop(bool isCheck)
    {
        m_bSingleLoop = isCheck;
    }

    void OnClickPlay()
    {
        MediaPlayerData.PlayMusic = true;
        
        // Replays the known track through PlayMusic, or asks MediaPlayerData for the next one when
        // no track is current.
        if(m_CurPlayMusic != null)
        {
            StartCoroutine(PlayMusic(m_CurPlayMusic));
        }
        else
        {
            PlayNext();
        }
    }

    void OnClickPause()
    {
        MediaPlayerData.PlayMusic = false;
        m_bIsPlay = false;
        // Clearing this flag stops single-loop mode from restarting the track on StartMusic or on
        // attach after a user pause.
        m_bSingleLoopPlay = false;

        PauseMusic();
    }

    void OnClickPrevious()
    {
        MediaPlayerData.PlayMusic = true;

        PlayPrevious();
    }

    void OnClickNext()
    {
        MediaPlayerData.PlayMusic = true;

        PlayNext();
    }
    #endregion

    #region 播放音乐 //给响应函数和UNITY自动调用函数调用
    private IEnumerator PlayMusic(CMusicInfo musicInfo)
    {
        // Only a different track is loaded; for the same track the coroutine falls straight
        // through to Play.
        if(m_CurPlayMusic != musicInfo)
        {
            // Releasing nulls m_MusicLoader, so an earlier PlayMusic still waiting for its clip
            // below sees a different loader and stops.
            ReleaseMusic();

            musicName.text = musicInfo.m_strMusicName + " - " + musicInfo.m_strSingerName;
            ResetMusicNamePos();
            
            ResetProgress();

            IEnumerator itor = LoadMusicAsync(musicInfo);
            // The loader's iterator is stepped by hand, one step per frame, with the buttons
            // disabled for the duration.
            while(itor.MoveNext())
            {
                yield return null;
            }

            if(m_MusicLoader != null && m_MusicLoader.audioClip != null)
            {	
                MusicLoader loader = m_MusicLoader;
                // Waits for the clip to be ready and gives up if another call replaced
                // m_MusicLoader meanwhile, so only the latest request assigns its clip.
                while(m_MusicLoader == loader && loader.audioClip != null && !loader.audioClip.isReadyToPlay)
                {
                    yield return null;
                }
                if(m_MusicLoader != loader)
                {
                    yield break;
                }
                
	            m_Audio.clip = m_MusicLoader.audioClip;
				mMusciClip = m_MusicLoader.audioClip;
                // The track becomes current only once its clip is ready, and the comparison at the
                // top of later calls relies on that.
                m_CurPlayMusic = musicInfo;
            }
            else
            {
                ReleaseMusic();
            }
        }

        // Playback starts only if PlayMusic is still true, so a pause made during loading leaves
        // the loaded track stopped.
        if(MediaPlayerData.PlayMusic)
        {
		    SetState(MediaState.Playing);
            
            m_Audio.Play();

            m_bIsPlay = true;
            m_bSingleLoopPlay = true;
        }
    }
    #endregion

    #region 暂停音乐 //给响应函数调用
    private void PauseMusic()
    {
		SetState(MediaState.Pausing);
   
        m_Audio.Pause();
    }
    #endregion

    #region 上一首 //给响应函数调用
    private void PlayPrevious()
    {
        CMusicInfo musicInfo = MediaPlayerData.Previous();
        // Nothing happens when MediaPlayerData returns no track.
        if(musicInfo != null)
        {
            StartCoroutine(PlayMusic(musicInfo));
        }
    }
    #endregion

    #region 下一首 //给响应函数调用
    private void PlayNext()
    {
        CMusicInfo musicInfo = MediaPlayerData.Next();
        if(musicInfo != null)
        {
            StartCoroutine(PlayMusic(musicInfo));
        }
    }
    #endregion
    
    #region 加载音乐 //给PlayMusic调用
    private IEnumerator LoadMusicAsync(CMusicInfo musicInfo)
    {
		SetState(MediaState.LoadingBegin);

        // A new loader is created for each load and kept in m_MusicLoader; PlayMusic reads its
        // clip and ReleaseMusic frees it.
        m_MusicLoader = new MusicLoader(musicInfo.m_strMusicSource, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while(itor.MoveNext())
        {
            yield return null;
        }
		
		SetState(MediaState.LoadingEnd);
    }
    #endregion
	
    #region 释放音乐 //给PlayMusic和其他地方调用
    private void ReleaseMusic()
    {
        m_bIsPlay = false;
        m_Audio.Stop();

        if(m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }
        
        // Destroy frees the clip object, and the track references are cleared with it, so the next
        // PlayMusic loads the track again.
        if(m_Audio.clip != null)
        {
            Destroy(m_Audio.clip);
            m_Audio.clip = null;
			mMusciClip = null;
            m_CurPlayMusic = null;
        }
    }
    #endregion
    
    #region 恢复音乐 //给响应函数调用
    private void ResumeMusic()
    {
        // Does nothing when no track is current.
        if(m_CurPlayMusic != null)
        {
            StartCoroutine(PlayMusic(m_CurPlayMusic));
        }
    }
    #endregion

    #region 状态转换
    private void SetState(MediaState state)
    {
        if(state == MediaState.Playing)
        {
            btnPlay.gameObject.SetActive(false) ;
            btnPause.gameObject.SetActive(true);
        }
        else if(state == MediaState.Pausing)
        {
            btnPlay.gameObject.SetActive(true);
            btnPause.gameObject.SetActive(false);
        }
        else if(state == MediaState.LoadingBegin)
        {
            btnPlay.isEnabled = false;
            btnPause.isEnabled = false;
            btnNext.isEnabled = false;
            btnPrevious.isEnabled = false;
        }
        else if(state == MediaState.LoadingEnd)
        {
            btnPlay.isEnabled = true;
            btnPause.isEnabled = true;
            btnNext.isEnabled = true;
            btnPrevious.isEnabled = true;
        }
    }
    #endregion
}
