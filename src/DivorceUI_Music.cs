/*
 * Plays the divorce background music as a sequence of tracks named by
 * DivorceData.GetNextMusicName. A coroutine loads each track into an AudioSource added at Start,
 * and Update starts the next track once the current clip stops. ReleaseMusic stops playback and
 * frees the loader and clip before each track and on stop or destroy.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Divorce;

public class DivorceUI_Music : MonoBehaviour
{
    AudioSource m_DivorceAudio;
    MusicLoader m_MusicLoader;

    void Start()
    {
        m_DivorceAudio = this.gameObject.AddComponent<AudioSource>();
        m_DivorceAudio.loop = false;
    }

    void Update()
    {
        if (m_DivorceAudio.clip != null)
        {
            // Because loop is false, a finished track leaves isPlaying false and triggers the next
            // track here.
            if (!m_DivorceAudio.isPlaying)
            {
                m_DivorceAudio.Stop();

                PlayNext();
            }
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();

        ReleaseMusic();
    }

    public void PlayDivorceMusic()
    {
        PlayNext();
    }

    public void StopDivorceMusic()
    {
        // Coroutines are stopped before release, so a track that is still loading can't start
        // playing afterwards.
        StopAllCoroutines();

        ReleaseMusic();
    }

    void PlayNext()
    {
        ReleaseMusic();

        string musicname = DivorceData.GetNextMusicName();
        // An empty name starts nothing. Since the clip was already released, Update stays idle
        // until PlayDivorceMusic is called again.
        if (!string.IsNullOrEmpty(musicname))
        {
            StartCoroutine(PlayMusic(musicname));
        }
    }

    IEnumerator PlayMusic(string music)
    {
        m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (m_MusicLoader != null)
        {
            while (!m_MusicLoader.audioClip.isReadyToPlay)
            {
                yield return null;
            }

            m_DivorceAudio.clip = m_MusicLoader.audioClip;
            m_DivorceAudio.Play();
        }
        else
        {
            ReleaseMusic();
        }
    }

    void ReleaseMusic()
    {
        if (m_DivorceAudio != null)
        {
            m_DivorceAudio.Stop();

            if (m_MusicLoader != null)
            {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }

            if (m_DivorceAudio.clip != null)
            {
                Destroy(m_DivorceAudio.clip);
                m_DivorceAudio.clip = null;
            }
        }
    }
}
