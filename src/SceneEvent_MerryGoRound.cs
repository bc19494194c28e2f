/*
 * Plays the carousel for a merry-go-round event and keeps its buttons and music in step with it.
 * OnMerryGoRound starts the carousel clip part way through and switches the carousel buttons to a
 * forbidding handler. When the local player sits on one of the carousel's items, it also pauses
 * the media player and loads the event's music. Update then polls each frame, starting or stopping
 * that music as the local player gets on or off, and restores the buttons and background music
 * once the clip stops. Nothing runs unless Awake finds scene event item 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.MediaPlayer;

/// <summary>
/// 游乐场玩法相关的场景事件表现控制(跟场景道具交互相关的表现，其他场景表现脚本 SceneEvent_XXXX 与场景事件Id同名)
/// </summary>
public class SceneEvent_MerryGoRound : MonoBehaviour {
    private Animation m_CarrouselAni = null; // 旋转木马动画播放组件
    private AudioSource m_CarrouselAudio = null;// 旋转木马音乐播放组件
    private MusicLoader m_MusicLoader = null; // 当前正在播放的音乐加载管理
    /// <summary>
    /// Filled once in Awake from the SceneItem children of the carousel; used to check the local
    /// player's seat and to toggle the invite buttons.
    /// </summary>
    private List<int> m_RelatedItemIndex = new List<int>(); // 展示相关道具的ItemIndex集合
    private UIButtonMessage[] m_CarrouselBtn = null; // 关联的UIButtonMessage的组件
    private bool m_IsRunning = false; // 是否动画表现中
    /// <summary>
    /// ReleaseMusic clears this name, so after the local player gets off, Update does not restart
    /// the music for the rest of the run, even if they get back on.
    /// </summary>
    private string m_MusicName = string.Empty; // 正在播的音乐名字
    private bool m_IsMusic = false; // 是否是音频播放

    // 转动旋转木马
    public void OnMerryGoRound(AmusementEventParam_MerryGoRound param) {
        // m_Duration is used as the start time within the clip, so the carousel joins a run
        // already in progress. For example, with a 30 s clip a value of 12 starts at 12 s and
        // plays the last 18 s, while 30 or more ignores the event.
        if (m_CarrouselAni != null && param.m_Duration < m_CarrouselAni[m_CarrouselAni.clip.name].length) {
            // The invite buttons of the carousel items are switched with true here and back with
            // false in Update when the clip ends.
            AmusementMgr.ChangeDeviceInviteBtn(m_RelatedItemIndex, true);
            if (m_CarrouselBtn != null) {
                foreach (UIButtonMessage btnMgr in m_CarrouselBtn) {
                    btnMgr.functionName = "OnForbiddenCarrousel"; // 禁止播放旋转木马时交互
                }
            }
            m_IsRunning = true;
            m_CarrouselAni[m_CarrouselAni.clip.name].time = param.m_Duration;
            m_CarrouselAni.Play();

            m_MusicName = param.m_MusicName;
            if (m_CarrouselAudio != null && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName)) { // 播放音乐
                m_IsMusic = true;
                MediaPlayerMgr.StopMusic();
                StartCoroutine(PlayMusic(m_MusicName));
            } else {
                m_IsMusic = false;
            }
        }
    }

    /// <summary>
    /// Looks up scene event item 1. When it exists, this stops its animation, adds an AudioSource
    /// at full volume and normal pitch, and collects the item's buttons and item indexes. Without a
    /// current scene or that item, every field stays empty and OnMerryGoRound does nothing.
    /// </summary>
    private void Awake() {
        if (CSceneBehaviour.Current != null) {
            ISceneEventItem carrousel = CSceneBehaviour.Current.GetSceneEventItemByID(1);
            if (carrousel != null) {
                m_CarrouselAni = carrousel.Go.GetComponent<Animation>();
                if (m_CarrouselAni != null) {
                    m_CarrouselAni.Stop();
                }

                // 添加 AudioSource 组件用于播放音乐
                m_CarrouselAudio = carrousel.Go.AddComponent<AudioSource>();
                m_CarrouselAudio.volume = 1;
                m_CarrouselAudio.pitch = 1;

                m_CarrouselBtn = carrousel.Go.GetComponentsInChildren<UIButtonMessage>();

                // 侦听旋转木马场景物件
                SceneItem[] arrItems = carrousel.Go.GetComponentsInChildren<SceneItem>();
                foreach (SceneItem item in arrItems) {
                    m_RelatedItemIndex.Add(item.ItemIndex);
                }
            }
        }
    }

    /// <summary>
    /// The end of a run is detected by polling isPlaying each frame. While the clip plays, the
    /// music follows the local player: it stops when their item index leaves the carousel set, and
    /// it starts when they join while a music name is still stored.
    /// </summary>
    private void Update() {
        // 操作动画表现
        if (m_IsRunning) {
            if (!m_CarrouselAni.isPlaying) {
                AmusementMgr.ChangeDeviceInviteBtn(m_RelatedItemIndex, false);
                foreach (UIButtonMessage btnMgr in m_CarrouselBtn) {
                    btnMgr.functionName = "OnClickItem"; // 恢复交互
                }
                m_IsRunning = false;

                if (m_IsMusic) { // 停止播放音乐
                    m_IsMusic = false;
                    MediaPlayerMgr.StartMusic();
                    ReleaseMusic();
                }
            } else {
                if (m_IsMusic) { // 检查播放音乐情况
                    if(!NeedPlayMusic()) {
                        m_IsMusic = false;
                        MediaPlayerMgr.StartMusic();
                        ReleaseMusic(); // 离开了旋转木马，停止播放音乐
                    }
                } else {
                    if (m_CarrouselAudio != null && NeedPlayMusic() && !string.IsNullOrEmpty(m_MusicName)) { // 播放音乐
                        m_IsMusic = true;
                        MediaPlayerMgr.StopMusic();
                        StartCoroutine(PlayMusic(m_MusicName));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when AmusementData.m_MeItemIndex is one of the carousel item indexes, and false
    /// for an empty list.
    /// </summary>
    private bool NeedPlayMusic() {
        bool bRet = false;
        foreach(int nItemIndex in m_RelatedItemIndex) {
            if(nItemIndex == AmusementData.m_MeItemIndex) {
                bRet = true;
                break;
            }
        }
        return bRet;
    }

    // 播放音乐
    private IEnumerator PlayMusic(string music) {
        // The loader's enumerator is stepped once per frame, and then the coroutine waits until
        // the clip reports isReadyToPlay before giving it to the carousel AudioSource. If
        // ReleaseMusic ran during loading, the loader is null and nothing is played.
        m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while (itor.MoveNext()) {
            yield return null;
        }
        if (m_MusicLoader != null) {
            while (!m_MusicLoader.audioClip.isReadyToPlay) {
                yield return null;
            }
            m_CarrouselAudio.clip = m_MusicLoader.audioClip;
            m_CarrouselAudio.Play();
        } else {
            ReleaseMusic();
        }
    }

    // 停止播放音乐
    private void ReleaseMusic() {
        // Stops the source, releases the loader and destroys the clip it produced. m_MusicName is
        // cleared even when there is no AudioSource.
        if (m_CarrouselAudio != null) {
            m_CarrouselAudio.Stop();
            if (m_MusicLoader != null) {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }
            if (m_CarrouselAudio.clip != null) {
                Object.Destroy(m_CarrouselAudio.clip);
                m_CarrouselAudio.clip = null;
            }
        }
        m_MusicName = string.Empty;
    }

    private void OnDestroy() {
        ReleaseMusic();
    }
}
