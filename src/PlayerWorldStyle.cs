/*
 * Drives a player's animations in the world scene, which shows no chat bubble. On body creation it
 * registers dress, dress-behind and looping curtain clips, and the dress and curtain handlers
 * cross-fade into them. The stand pose is either a gender clip or a transform stand clip loaded in
 * a coroutine. The couple methods load named clips, attach an event noticer to the body, and
 * record clip names in m_aniList. BeRemoved clears all of these, and PrepareCoupleAnimation and
 * RefreshVIPAnimation call it before rebuilding, so every added clip name must be destroyed there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;

public class PlayerWorldStyle : PlayerStyle
{
    /// <summary>
    /// These fixed names are the keys for AddClip, CrossFade, GetClip and DestroyClip, so each
    /// method must use the same property.
    /// </summary>
    private string Dress
    {
        get
        {
            return "Dress";
        }
    }

    private string DressBehind
    {
        get
        {
            return "DressBehind";
        }
    }

    private string CoupleAni
    {
        get
        {
            return "CoupleAni";
        }
    }

    private string DressCurtain
    {
        get
        {
            return "DressCurtain";
        }
    }

    public override PlayerStyleType StyleType { get { return PlayerStyleType.World; } }

    public override bool NeedChatBubble { get { return false; } }

    /// <summary>
    /// Holds the clip names added by the list overload of PrepareCoupleAnimation, so BeRemoved can
    /// destroy each of them; it is null when none were added.
    /// </summary>
    private List<string> m_aniList;
    /// <summary>
    /// Kept from InitAnimation so the curtain handlers can switch this clip between Loop and Once.
    /// </summary>
    private AnimationState mCurtainAniState;

    public PlayerWorldStyle()
    {
    }

    public override void OnAwake()
    {
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.WorldAniExist && null != OwnerAni)
        {
            if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.ui_mall))
            {
                bool running = false;
                // A nonzero TransformID loads the transform's own stand clip in a coroutine; a
                // zero ID goes through UseTransformAnimation instead.
                if (0 != OwnerPlayer.RoleTransform.TransformID)
                {
                    running = true;
                }
                if (running)
                {
                    StartCoroutine("AddTransformStandAni");
                }
                else
                {
                    UseTransformAnimation();
                }
            }
            else
            {
                // Default path: the world stand clip is chosen by gender, registered as Stand and
                // cross-faded in at once.
                AnimationClip standAni = null;
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    standAni = AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldBoy);
                }
                else
                {
                    standAni = AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldGirl);
                }
                OwnerAni.AddClip(standAni, AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1);
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
        }
    }

    IEnumerator AddTransformStandAni()
    {
        // If no transform entry exists, the name is null and no Stand clip is added at all.
        string ani = GetTransformStandAni();
        if (null != ani)
        {
            IEnumerator itor = AnimationLoader.LoadSingleAnimation(ani);
            // The loader is stepped by hand, one MoveNext per frame, so any value it yields is
            // ignored and only frames pass.
            while (itor.MoveNext())
            {
                yield return null;
            }
            AnimationClip standAni = AnimationLoader.GetAnimationClip(ani);
            OwnerAni.AddClip(standAni, AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1);
            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
    }

    private string GetTransformStandAni()
    {
        string ani = null;
        // The lookup is keyed on the player's current TransformID; a missing entry yields a null
        // name.
        PrideLor.Client.Data.Transform.ClothEffectAniInfo info = PrideLor.Client.Data.StaticData.TransfomrInfoMgr.GetClothEffectAniInfoByClothEffectTransformID(OwnerPlayer.RoleTransform.TransformID);
        if (null != info)
        {
            ani = info.GetWorldStand(OwnerPlayer.RoleAttr.IsBoy);
        }

        return ani;
    }

    private void ReleaseTransformAni()
    {
        // The name is recomputed from the current TransformID rather than taken from what
        // AddTransformStandAni loaded.
        string ani = GetTransformStandAni();
        if (null != ani)
        {
            AnimationLoader.ReleaseSingleAnimation(ani);
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (null != OwnerAni)
        {
            // Only Stand is destroyed here; the dress, curtain and couple clips stay until
            // BeRemoved.
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
        }
    }

    public override void OnBodyCreated()
    {
        // The base body-created handling runs first, then the dress clips are registered.
        base.OnBodyCreated();

        InitAnimation();
    }

    private void InitAnimation()
    {
        if (AnimationLoader.WorldAniExist && null != OwnerAni)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                // Only the source clip differs by gender. The curtain entry reuses the dress clip
                // under the DressCurtain name with Loop, and its returned state is kept.
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBoy), Dress, WrapMode.Once, 2, 0);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind, WrapMode.Once, 2, 0);
                mCurtainAniState = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBoy), DressCurtain, WrapMode.Loop, 2, 1);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressGirl), Dress, WrapMode.Once, 2, 0);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind, WrapMode.Once, 2, 0);
                mCurtainAniState = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressGirl), DressCurtain, WrapMode.Loop, 2, 1);
            }
        }
    }

    private void OnDressUp(ItemCloth_Type type)
    {
        // While a vehicle is present the dress animation is skipped silently; only a missing body
        // logs a warning.
        if (!HasVehicle)
        {
            if (null != OwnerPlayer && OwnerPlayer.BodyCreated && null != OwnerAni)
            {
                string ani = string.Empty;
                // Wing and Hip items play DressBehind; every other cloth type plays Dress.
                if (type == ItemCloth_Type.ItemCloth_Type_Wing || type == ItemCloth_Type.ItemCloth_Type_Hip)
                {
                    ani = DressBehind;
                }
                else
                {
                    ani = Dress;
                }

                // The GetClip check skips the cross-fade when InitAnimation never registered the
                // clip, for example when the world animation set was missing.
                if (null != OwnerAni.GetClip(ani))
                {
                    OwnerAni.CrossFade(ani);
                }
            }
            else
            {
                Debug.LogWarning("Player has not been created. Waiting...");
            }
        }
    }

    private void OnInCurtain()
    {
        if (!HasVehicle)
        {
            if (null != OwnerPlayer && OwnerPlayer.BodyCreated && null != OwnerAni)
            {
                if (null != mCurtainAniState)
                {
                    // Loop is set again on each entry because OnOutCurtain switches this state to
                    // Once.
                    mCurtainAniState.wrapMode = WrapMode.Loop;
                    if (null != OwnerAni.GetClip(DressCurtain))
                    {
                        OwnerAni.CrossFade(DressCurtain);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Player has not been created. Waiting...");
            }
        }
    }

    private void OnOutCurtain()
    {
        // Unlike the dress and curtain-in handlers, this runs even while a vehicle is present.
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated && null != OwnerAni)
        {
            if (null != mCurtainAniState)
            {
                // Switching to Once lets the curtain clip finish instead of repeating, while Stand
                // is cross-faded in.
                mCurtainAniState.wrapMode = WrapMode.Once;
            }
            if (null != OwnerAni.GetClip(AniMoveState.Stand.ToString()))
            {
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
        }
        else
        {
            Debug.LogWarning("Player has not been created. Waiting...");
        }
    }

    public override void ReAwake()
    {
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated && null != OwnerAni)
        {
            if (null != OwnerAni.GetClip(AniMoveState.Stand.ToString()))
            {
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        // Destroys the fixed clips, the couple list clips and the list itself, then releases the
        // transform stand clip.
        if (null != OwnerAni)
        {
            OwnerAni.DestroyClip(Dress);
            OwnerAni.DestroyClip(DressBehind);
            OwnerAni.DestroyClip(CoupleAni);
            OwnerAni.DestroyClip(DressCurtain);
            if (null != m_aniList)
            {
                for (int i = 0; i < m_aniList.Count; i++)
                {
                    OwnerAni.DestroyClip(m_aniList[i]);
                }
                m_aniList = null;
            }
        }

        ReleaseTransformAni();
    }

    /// <summary>
    /// Loads a single clip and registers it as CoupleAni in Loop; PlayCoupleFaceAni plays or stops
    /// that name, so it needs this coroutine to have finished.
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(string aniName)
    {
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (null != OwnerAni)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), CoupleAni, WrapMode.Loop, 4, 1);
        }
    }

    public void PlayCoupleFaceAni(bool play)
    {
        if (null != OwnerAni)
        {
            if (play)
            {
                OwnerAni.CrossFade(CoupleAni);
            }
            else
            {
                OwnerAni.Stop(CoupleAni);
            }
        }
        else
        {
            Debug.Log("Play Couple Face Animation Error: OwnerAni is null");
        }
    }

    public IEnumerator PrepareCoupleAnimation(bool isBoy, GameObject go, List<string> aniList)
    {
        // BeRemoved runs first, so earlier couple clips, the dress clips and the transform stand
        // clip are all removed before the new list is stored.
        BeRemoved();

        m_aniList = aniList;
        // An existing noticer on the role body is reused; otherwise one is added.
        CAniEventNoticer aniNotice = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
        if (null == aniNotice)
        {
            aniNotice = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
        }

        if (null != OwnerAni)
        {
            // The clips are loaded only when Bind succeeds; otherwise the list is stored but
            // nothing is loaded.
            if (aniNotice.Bind(OwnerAni.Ani, go))
            {
                if (null != m_aniList)
                {
                    string aniName = string.Empty;
                    for (int i = 0; i < m_aniList.Count; i++)
                    {
                        aniName = m_aniList[i];
                        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        // OwnerAni is checked again after each load, because frames have passed
                        // while loading.
                        if (null != OwnerAni)
                        {
                            AnimationState aniClip = OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, WrapMode.ClampForever, 3, 1f, 0.5f);
                            if (null != aniClip && isBoy && null != aniNotice)
                            {
                                AnimationEvent aniEvent = new AnimationEvent();
                                // For boys, an event fires 0.1 s before the end of each clip; a
                                // 3.0 s clip triggers it at 2.9 s through the noticer.
                                aniEvent.time = aniClip.length - 0.1f;
                                aniEvent.functionName = "PlayAinmationEvent";
                                aniNotice.AddAniEvent(aniName, aniEvent);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("PlayerWorldStyle PrepareCoupleAnimation failed. OwnerAni can not be null.");
        }
    }

    public void PlaySingleAnimation(string aniName)
    {
        if (null != OwnerAni)
        {
            // Rewinding first restarts a clip that already played, since the couple clips are
            // ClampForever and would otherwise hold their last frame.
            OwnerAni.Rewind(aniName);
            OwnerAni.CrossFade(aniName);
        }
        else
        {
            Debug.Log("Play Single Animation Error: OwnerAni is null");
        }
    }

    void Update()
    {
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }

    public override void RefreshVIPAnimation()
    {
        // Old clips are removed only when the world set exists; InitAnimation checks the set again
        // before re-adding the dress clips.
        if (AnimationLoader.WorldAniExist)
        {
            BeRemoved();
        }

        InitAnimation();

        ChangeMoveAnimation();

        base.RefreshVIPAnimation();
    }
}
