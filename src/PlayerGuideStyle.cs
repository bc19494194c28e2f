/*
 * Drives the guide dancer character. Once its body exists it registers the Start, Hello and Miss
 * clips, cross-fades into the looping Start clip and queues Hello for non-main players. It then
 * attaches the stage effect and gathers the effect PlayMakerFSMs found under its object.
 * OnBonusEffect, OnPlayerMiss and OnShowDance are not called within this class; they react to
 * bonus levels, misses and a dance request using the clips and FSM list prepared there.
 * OnShowDance records queued dance clips in m_AniStateList so that BeRemoved can destroy them
 * along with the fixed clips and detach the stage effect.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

public class PlayerGuideStyle : PlayerStyle
{
    
    /// <summary>
    /// Last bonus level applied; it lets OnBonusEffect send StopEffect only when dropping from a
    /// real level to None.
    /// </summary>
    private ContinuousBeatBonus m_CurrentEffectLv = ContinuousBeatBonus.None;
    /// <summary>
    /// Speed factor for the dance clips, set to 80 / DefaultBpm in OnBodyCreated.
    /// </summary>
    private float m_fAniScale = 0;
    private List<PlayMakerFSM> m_DanceEffectPlayMakerFsm = new List<PlayMakerFSM>();
    private List<AniState> m_AniStateList = new List<AniState>();
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Guide; }
    }

    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public static int DefaultBpm
    {
        get { return 120; }
    }
    private string Hello
    { get { return "Hello"; } }
    private string Miss
    { get { return "Miss"; } }

    private string DanceStart
    {
        get { return "Start"; }
    }

    public override void OnAwake()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    private void CollectDancePlayMaker()
    {
        // Includes the object itself as well as its children; only FSMs whose name contains the
        // marker substring are kept.
        PlayMakerFSM[] playMakerFsm = gameObject.GetComponentsInChildren<PlayMakerFSM>();
        for (int i = 0, max = playMakerFsm.Length; i < max; ++i)
        {
            PlayMakerFSM fsm = playMakerFsm[i];
            if (fsm != null)
            {
                if (fsm.FsmName.Contains("_JieDuanTeXiao"))
                {
                    m_DanceEffectPlayMakerFsm.Add(fsm);
                }
            }
            else
            {
                Debug.LogError("PlayerGuideStyle CollectDancePlayMaker failed." +
                    "PlayMakerFSM can not be null.");
            }
        }
            
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        // 80 / 120 ≈ 0.667, so a dance state with Speed 1.5 later plays at 1.5 × 0.667 = 1.0.
        m_fAniScale = 80f / DefaultBpm;
        if ( AnimationLoader.GuideAniExist && OwnerAni != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StartDance),
                DanceStart, WrapMode.Loop, 2, 0f, m_fAniScale);

            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello,
                                 WrapMode.Once, 3);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissBoy), Miss,
                WrapMode.Once, 3);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello,
                                 WrapMode.Once, 3);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissGirl), Miss,
                    WrapMode.Once, 3);
            }
            

            OwnerAni.CrossFade(DanceStart);
            // Only non-main players queue the Hello greeting after Start.
            if (!CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                OwnerAni.CrossFadeQueued(Hello);
            }
        }


        // Runs even when guide clips or OwnerAni are unavailable, so the stage effect is attached
        // regardless.
        OwnerPlayer.AttachDefaultEffectForStage();
        CollectDancePlayMaker();
    }

    void OnBonusEffect(ContinuousBeatBonus beatBonus)
    {
        // Any non-None level sends PlayEffect_ plus the enum name to every collected FSM; for
        // example, a level named X sends PlayEffect_X.
        if(beatBonus != ContinuousBeatBonus.None)
        {
            for(int i = 0, max = m_DanceEffectPlayMakerFsm.Count; i < max; ++i)
            {
                PlayMakerFSM fsm = m_DanceEffectPlayMakerFsm[i];
                if(fsm != null)
                {
                    fsm.SendEvent("PlayEffect_" + beatBonus.ToString());
                }
                else
                {
                    Debug.LogError("PlayerGuideStyle OnBonusEffect failed." +
                        "PlayMakerFSM can not be null.");
                }
            }
        }
        else
        {
            // Going from None to None sends nothing; only leaving an active level stops the
            // effects and removes the CAniEventNoticer from the role body.
            if(m_CurrentEffectLv != ContinuousBeatBonus.None)
            {
                for(int i = 0, max = m_DanceEffectPlayMakerFsm.Count; i < max; ++i)
                {
                    PlayMakerFSM fsm = m_DanceEffectPlayMakerFsm[i];
                    if(fsm != null)
                    {
                        fsm.SendEvent("StopEffect");
                    }
                    else
                    {
                        Debug.LogError("PlayerGuideStyle OnBonusEffect failed." +
                            "PlayMakerFSM can not be null.");
                    }
                }

                CAniEventNoticer notice = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
                if(notice != null)
                {
                    GameObject.Destroy(notice);
                }
            }
        }
        

        
        // Recorded on every call, including None, so the next call compares against this level.
        m_CurrentEffectLv = beatBonus;
    }

    void OnPlayerMiss()
    {
        if (null != OwnerAni)
        {
            OwnerAni.CrossFade(Miss);
        }
        else
        {
            Debug.Log("Player Miss Error: OwnerAni is null");
        }
    }

    void OnShowDance(GameObject go)
    {
        if (OwnerPlayer != null && OwnerAni != null)
        {
            // 添加动画结束事件
            CAniEventNoticer aniEventNoticer = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
            // Reused when present, so only one noticer is added per role body here.
            if (aniEventNoticer == null)
            {
                aniEventNoticer = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
            }
            // 添加跳舞动画
            if (null != AnimationLoader.DanceAniSequence)
            {
                // Stops before the last entry: with Count 5, indices 0 to 3 are queued and the end
                // event goes on index 3.
                for (int i = 0; i < AnimationLoader.DanceAniSequence.Count - 1; ++i)
                {
                    string clipKey = AnimationLoader.DanceAniSequence[i];
                    if (!AnimationLoader.s_AniStates.ContainsKey(clipKey))
                    {
                        // Keys missing from s_AniStates are skipped; if the skipped one is at
                        // Count − 2, no finish event is attached.
                        continue;
                    }

                    AniState state = AnimationLoader.s_AniStates[clipKey];
                    float speed = state.Speed * m_fAniScale;
                    string motion = state.Motion;
                    AnimationState curDanceClip = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(motion),
                        clipKey, WrapMode.Once, 4, 1.0f, speed);
                    if(curDanceClip != null)
                    {
                        // Short-circuiting means Bind is only called for the Count − 2 clip, and
                        // the event is added only if Bind returns true.
                        if (i == AnimationLoader.DanceAniSequence.Count - 2
                            && aniEventNoticer.Bind(OwnerAni.Ani, go))
                        {
                            AnimationEvent clipEvent = new AnimationEvent();
                            // Fires 0.1 s before the clip ends, for example at 2.9 s for a 3.0 s
                            // clip.
                            clipEvent.time = curDanceClip.length - 0.1f;   // 留点时间缓冲
                            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                            {
                                clipEvent.functionName = "PlayerFinishShowDance";
                            }
                            else
                            {
                                clipEvent.functionName = "NpcFinishShowDance";
                            }
                            aniEventNoticer.AddAniEvent(motion, clipEvent);
                        }
                    }
                    else
                    {
                        Debug.LogWarning(this + " OnShowDance failed. AnimationClip can not be null." + motion);
                    }
                    
                    // Queued and recorded even when AddClip returned null.
                    OwnerAni.CrossFadeQueued(clipKey);
                    m_AniStateList.Add(state);
                }
            }          
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        // Only the clip removal depends on OwnerAni; the stage effect is detached regardless.
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(DanceStart);
            OwnerAni.DestroyClip(Hello);
            OwnerAni.DestroyClip(Miss);

            // Destroys each dance clip by the recorded state's Name.
            for(int i = 0, max = m_AniStateList.Count; i < max; ++i)
            {
                AniState state = m_AniStateList[i];
                if(state != null)
                {
                    string key = state.Name;
                    OwnerAni.DestroyClip(key);
                }
                else
                {
                    Debug.LogError("PlayerGuideStyle BeRemoved failed.AniState can not be null.");
                }
            }
        }
        OwnerPlayer.DettachDefaultEffectForStage();

    }
}
