/*
 * Loads one music clip at a time through a MusicLoader and plays it on an AudioSource, reporting
 * the end of playback through a callback. LoadMusic releases any earlier clip and starts the Load
 * coroutine, which sets IsLoadFinish once the clip is ready. PlayMusicAfterLoad does not check
 * that flag itself, so callers wait on it first. Update polls the source each frame to notice when
 * playback ends. ReleaseMusic, also run on destroy, stops loading, frees the clip and loader and
 * resets every flag.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using System;
using System.Collections;
using UnityEngine;

public class GlobMusicCtrl : MonoBehaviour
{
    [SerializeField]
    private AudioSource m_AudioSource;

    private MusicLoader m_MusicLoader;
    private Callback m_OnFinish;

    private bool m_IsPlaying;
    private bool m_isLoadFinish = false;

    public bool IsLoadFinish
    {
        get
        {
            return m_isLoadFinish;
        }
    }

    /// <summary>
    /// Adds a non-looping AudioSource on first use when none was assigned in the inspector.
    /// </summary>
    private AudioSource Audio
    {
        get
        {
            if (m_AudioSource == null)
            {
                m_AudioSource = this.gameObject.AddComponent<AudioSource>();
                m_AudioSource.loop = false;
            }

            return m_AudioSource;
        }
    }

    void Update()
    {
        if (m_AudioSource != null)
        {
            // Fires onFinish once after a started playback stops; clearing it and m_IsPlaying
            // keeps it from firing again next frame.
            if (m_IsPlaying && !m_AudioSource.isPlaying)
            {
                if (m_OnFinish != null)
                {
                    m_OnFinish();
                }
                m_OnFinish = null;
                m_IsPlaying = false;
            }
        }
    }

    void OnDestroy()
    {
        ReleaseMusic();
    }

    public void LoadMusic(string music)
    {
        ReleaseMusic();

        // Started by name so that ReleaseMusic can stop it with StopCoroutine("Load").
        StartCoroutine("Load", music);
    }

    private IEnumerator Load(string music)
    {
        m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_MusicLoader != null && m_MusicLoader.audioClip != null)
        {
            while (!m_MusicLoader.audioClip.isReadyToPlay)
            {
                yield return null;
            }
        }
        m_isLoadFinish = true;
    }

    public void PlayMusicAfterLoad(Callback onFinish)
    {
        if (Audio != null
            && m_MusicLoader != null)
        {
            Audio.Stop();
            Audio.clip = m_MusicLoader.audioClip;
            Audio.Play();
            m_OnFinish = onFinish;
            m_IsPlaying = true;
        }
    }

    public void ReleaseMusic()
    {
        StopCoroutine("Load");
        if (m_AudioSource != null && m_AudioSource.clip != null)
        {
            UnityEngine.Object.Destroy(m_AudioSource.clip);
            m_AudioSource.clip = null;
        }

        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }

        m_OnFinish = null;
        m_IsPlaying = false;
        m_isLoadFinish = false;
    }
}
