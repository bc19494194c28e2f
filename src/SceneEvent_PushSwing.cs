/*
 * Animates the swing for a push-swing event. Awake starts the looping default clip on scene event
 * item 3 and picks the first particle system whose name contains qiuqian. It also collects the
 * indexes of device 5 items and the buttons of device 6 items. OnPushSwing plays a one-shot push
 * clip on a higher layer, starting part way through by the event's duration. Update polls each
 * frame until that clip stops, then stops the effect, clears the current clip and sets the device
 * 6 buttons' handler to OnClickItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;

/// <summary>
/// 游乐场玩法相关的场景事件表现控制(跟场景道具交互相关的表现，其他场景表现脚本 SceneEvent_XXXX 与场景事件Id同名)
/// </summary>
public class SceneEvent_PushSwing : MonoBehaviour {
    private Animation m_SwingAni = null; // 秋千动画播放组件
    private AudioSource m_SwingAudio = null;// 秋千音乐播放组件
    private MusicLoader m_MusicLoader = null; // 当前正在播放的音乐加载管理
    /// <summary>
    /// Looped on layer 1 with weight 1 from Awake onward, so it shows whenever no higher-layer clip
    /// is playing.
    /// </summary>
    private string m_DefClipName = string.Empty; // 默认动画名(一直在播放)
    private string m_CurClipName = string.Empty; // 当前正在播的动画名
    private ParticleSystem m_SwingEffect = null; // 秋千动画特效
    private bool m_IsRunning = false;
    private List<int> m_RelatedItemIndex = new List<int>(); // 展示相关道具的ItemIndex集合
    private List<UIButtonMessage> m_SwingBtn = new List<UIButtonMessage>(); // 关联的UIButtonMessage的组件

    // 荡荡秋千
    public void OnPushSwing(AmusementEventParam_PushSwing param) {
        if (m_SwingAni != null) {
            ChangeAnimation(param.m_PowerLev, param.m_Duration);
        }
    }

    private void Awake() {
        if (CSceneBehaviour.Current != null) {
            ISceneEventItem swing = CSceneBehaviour.Current.GetSceneEventItemByID(3);
            if (swing != null) {
                m_DefClipName = "QIUQIAN01";
                m_SwingAni = swing.Go.GetComponent<Animation>();
                if (m_SwingAni != null && m_SwingAni.GetClip(m_DefClipName) != null) {
                    m_SwingAni[m_DefClipName].wrapMode = WrapMode.Loop;
                    m_SwingAni[m_DefClipName].layer = 1;
                    m_SwingAni[m_DefClipName].weight = 1;
                    m_SwingAni.CrossFade(m_DefClipName); // 秋千默认一直摆动的动画
                }

                // 添加 AudioSource 组件用于播放音乐
                m_SwingAudio = swing.Go.AddComponent<AudioSource>();
                m_SwingAudio.volume = 1;
                m_SwingAudio.pitch = 1;

                ParticleSystem[] arrParticles = swing.Go.GetComponentsInChildren<ParticleSystem>();
                foreach(ParticleSystem particle in arrParticles) {
                    if(particle.transform.name.Contains("qiuqian")) {
                        m_SwingEffect = particle;
                        break;
                    }
                }

                // 侦听秋千场景物件
                Dictionary<int, ISceneItem> map = CSceneBehaviour.Current.GetSceneItemMap();
                foreach (KeyValuePair<int, ISceneItem> kvp in map) {
                    if (kvp.Value.DeviceID == 5) { // 秋千相关
                        m_RelatedItemIndex.Add(kvp.Key);
                    } else if (kvp.Value.DeviceID == 6) { // 荡秋千力度选择
                        UIButtonMessage button = kvp.Value.Go.GetComponent<UIButtonMessage>();
                        if (button != null) {
                            m_SwingBtn.Add(button);
                        }
                    }
                }
            }
        }
    }

    private void Update() {
        // 操作动画表现
        if (m_IsRunning && m_SwingAni.GetClip(m_CurClipName) != null && !m_SwingAni.IsPlaying(m_CurClipName)) {
            foreach (UIButtonMessage btnMgr in m_SwingBtn) {
                btnMgr.functionName = "OnClickItem"; // 恢复交互
            }
            if (m_SwingEffect != null) {
                m_SwingEffect.Stop();
            }
            m_SwingAni.Stop(m_CurClipName);
            m_IsRunning = false;
            m_CurClipName = string.Empty;
        }
    }

    private bool NeedPlayMusic() {
        bool bRet = false;
        foreach (int nItemIndex in m_RelatedItemIndex) {
            if (nItemIndex == AmusementData.m_MeItemIndex) {
                bRet = true;
                break;
            }
        }
        return bRet;
    }

    /// <summary>
    /// Only power level 1 has a clip, QIUQIAN02; any other level leaves strClip empty and the event
    /// is ignored. duration is the start time within the clip: with a 4 s clip, a value of 1.5
    /// plays the last 2.5 s, and 4 or more plays nothing. The clip is played once on layer 3, above
    /// the default loop on layer 1, and recorded as current for Update.
    /// </summary>
    private void ChangeAnimation(byte powerLev, float duration) {
        string strClip = string.Empty;
        if (powerLev == 1) {
            strClip = "QIUQIAN02";
        }
        if (!string.IsNullOrEmpty(strClip) && m_SwingAni.GetClip(strClip) != null && duration < m_SwingAni[strClip].length) {
            if (m_SwingEffect != null) {
                m_SwingEffect.Play();
            }
            // Rewinding before setting the time restarts a push clip that may still be playing
            // from an earlier event.
            m_SwingAni.Rewind(strClip);
            m_SwingAni[strClip].time = duration;
            m_SwingAni[strClip].wrapMode = WrapMode.Once;
            m_SwingAni[strClip].layer = 3;
            m_SwingAni[strClip].weight = 1;
            m_SwingAni.Play(strClip);
            m_IsRunning = true;
            m_CurClipName = strClip;
        }
    }

    // 播放音乐
    private IEnumerator PlayMusic(string music) {
        if (!string.IsNullOrEmpty(music)) {
            m_MusicLoader = new MusicLoader(music, CommonValue.AudioExtensionType, CommonValue.AudioType);
            IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
            while (itor.MoveNext()) {
                yield return null;
            }
            if (m_MusicLoader != null) {
                while (!m_MusicLoader.audioClip.isReadyToPlay) {
                    yield return null;
                }
                m_SwingAudio.clip = m_MusicLoader.audioClip;
                m_SwingAudio.Play();
            } else {
                ReleaseMusic();
            }
        }
    }

    // 停止播放音乐
    private void ReleaseMusic() {
        // Called from OnDestroy to stop the added AudioSource, release any loader and destroy its
        // clip.
        if (m_SwingAudio != null) {
            m_SwingAudio.Stop();
            if (m_MusicLoader != null) {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }
            if (m_SwingAudio.clip != null) {
                Object.Destroy(m_SwingAudio.clip);
                m_SwingAudio.clip = null;
            }
        }
    }

    private void OnDestroy() {
        ReleaseMusic();
    }
}
