/*
 * Gives a player avatar its studio-scene behaviour: a walk move type, no chat bubble, a greeting
 * clip, stand, individual and group action clips, and a child capsule collider that makes the
 * avatar draggable. OnAwake builds the drag collider and, once the body exists, OnBodyCreated
 * registers the greeting and brings the avatar into the current studio state. Individual and group
 * clips are registered by name and recorded in two lists; PlayNextAnimation and
 * PlayerGroupAnimation play them, and BeRemoved destroys them through those lists. Each play call
 * starts a coroutine that shifts the collider's centre to follow the root bone.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Data.Studio;

public class PlayerStudioStyle : PlayerStyle
{
    #region Private Field

    //拖拽选取
    private CapsuleCollider m_CapsuleCollider;

    //个人动作名称
    private List<string> m_IndividualClips = new List<string>();

    //群体动作名称
    private List<string> m_GroupClips = new List<string>();
    
    #endregion

    #region Public Field

    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Studio;
        }
    }

    public override PlayerMoveType StyleMoveType
    {
        get
        {
            return PlayerMoveType.Walk;
        }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false ;
        }
    }

    /// <summary>
    /// Clip name under which the sex-specific greeting animation is registered, queued and later
    /// destroyed.
    /// </summary>
    private string Hello
    {
        get
        {
            return "Hello";
        }
    }

    #endregion

    #region Private Function

    void Start()
    {
    }
    #endregion

    #region Public Function

    /// <summary>
    /// OwnerPlayer must already be set, because AddDragScript reads its gameObject before any null
    /// check; if the body is already built, the body setup runs here at once.
    /// </summary>
    public override void OnAwake()
    {
        AddDragScript();

        if( OwnerPlayer != null && OwnerPlayer.BodyCreated )
        {
            OnBodyCreated();
        }
    }

    public override void OnBodyCreated()
    {
        // Base setup runs before the studio steps below, which read OwnerPlayer.RoleAttr and
        // OwnerAni.
        base.OnBodyCreated();

        //工作室播放动画
        StudioData.ChangePlayerPosition(StudioData.StudioState);
        //工作室配置大厅、MP、Cloth的层级
        StudioData.SetAllGuestLayer();
        if (OwnerPlayer.RoleTitle != null)
        {
            OwnerPlayer.RoleTitle.EnableTitle(StudioData.m_ShowTitle);
        }
        // Without the studio animation set or an animation component, the greeting is not added
        // and ReturnToStudio is not called, even if the studio has begun.
        if (AnimationLoader.StudioAniExist && OwnerAni != null)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello, WrapMode.Once, 3, 0);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello, WrapMode.Once, 3, 0);
            }
            // Only other players' avatars queue the greeting after their current clip; the main
            // player's own avatar has it registered but not played.
            if (!CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                OwnerAni.CrossFadeQueued(Hello);
            }
            //实现已经是工作室的状态
            if (StudioData.m_StudioBegin)
            {
                // Brings an avatar that arrives late straight into the studio state that is
                // already in progress.
                StudioData.ReturnToStudio();
            }
        }
    }

    public override void AddWalkAnimation()
    {
        bool isInMall = false;

        if(CommonLogicData.UnityLogic != null)
        {
            isInMall = CommonLogicData.UnityLogic.IsInShowUI( UIFlag.ui_mall );
        }


        // The transition idle path is skipped while the mall UI is shown, so the plain looping
        // stand clip is used there instead.
        if ( IsNeedTransIdleAni() && (isInMall == false) )
        {
            ///过场动画另外管理
            UseTransformAnimation();
        }
        else
        {
            if (OwnerAni != null)
            {
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A),
                        AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A),
                        AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1);
                }
                // Only the main player's avatar crossfades to the stand clip at once; other
                // avatars just have it registered.
                if ( CommonLogicData.IsMainPlayer( OwnerPlayer.RoleAttr.RoleID) )
                {
                    OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                }
            }
            else
            {
                Debug.Log("Add Walk Animation Error: OwnerAni is null");
            }
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            // The stand clip was registered under the stand state's name, so it is destroyed by
            // that same name.
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        if (OwnerAni != null)
        {
            // The greeting, the individual and group clips and the drag child are all torn down
            // here.
            OwnerAni.DestroyClip(Hello);
        }
        RemoveIndividualAnimation();
        RemoveGroupAnimation();

        RemoveDragScript();
    }

    #region

    public void AddIndividualAnimation()
    {
        List<string> studioSingleIdList = StaticData.StudioInfoMgr.GetSingleActionList();
        // Sex is taken from the owner, so every avatar gets the clip set of its own sex.
        for (int i = 0; i < studioSingleIdList.Count; i++)
        {
            string aniType = OwnerPlayer.RoleAttr.IsBoy ? AnimationLoader.StudioSingleBoy : AnimationLoader.StudioSingleGirl;
            // The clip name is the sex prefix plus the action ID, and the same string serves as
            // both the asset name and the registered clip name.
            string aniName = aniType + studioSingleIdList[i];
            AddAnimation(aniName, aniName, StudioActionType.Individual);
        }
    }

    public void AddGroupAnimation(int groupActionId, StudioPlayerInfo playerInfo, StudioType studioType)
    {
        Sex_Type playerSex = StudioData.GetPlayerSexType(playerInfo.m_Player);
        string aniType = playerSex == Sex_Type.Male ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;

        string aniClipName = string.Empty;
        // In lover studios the slot comes from sex alone (male 0, female 1) and the seat in
        // m_Position is ignored; other studio types use m_Position directly.
        if (studioType == StudioType.Lover)
        {
            int posId = playerSex == Sex_Type.Male ? 0 : 1;
            aniClipName = aniType + GetGroupClipNameByPos((uint)groupActionId, (byte)(posId));
        }
        else
        {
            aniClipName = aniType + GetGroupClipNameByPos((uint)groupActionId, playerInfo.m_Position);
        }

        AddAnimation(aniClipName, aniClipName, StudioActionType.Group);
    }

    /// <summary>
    /// 播放下一个个人动作
    /// </summary>
    /// <param name="actionIndex">初始动作编号</param>
    public void PlayNextAnimation(ref byte actionIndex)
    {
        List<string> individualClips = m_IndividualClips;
        // actionIndex is a byte, so the lower bound always holds; the checks that matter are a
        // non-empty list and an index inside it.
        if (individualClips != null && individualClips.Count > 0 &&
            actionIndex >= 0 && actionIndex < individualClips.Count)
        {
            string aniClipName = individualClips[actionIndex];
            if (OwnerAni != null)
            {
                OwnerAni.CrossFade(aniClipName, 0.3f, PlayMode.StopSameLayer);
            }

            actionIndex++;
        }
        else
        {
            //在工作室切换动作时，如果一个角色没有获取到个人动作数据，会出现连续播放同一个动作的问题
            Debug.LogWarning("Illegal animation clip to play,actionIndex=" + actionIndex);
        }

        // Wraps after the last clip and also after a rejected call. With three clips, index 2
        // plays clip 2, becomes 3 and resets to 0, while index 5 logs a warning and resets to 0.
        if (actionIndex >= individualClips.Count)
        {
            actionIndex = 0;
        }

        // Each play call starts a new collider-correction coroutine.
        StartCoroutine( FixedColliderPos() );
    }

    /// <summary>
    /// 播放群体动作
    /// </summary>
    /// <param name="index">动作编号</param>
    /// <param name="playerInfo">玩家信息</param>
    /// <param name="studioType">工作室类型</param>
    public void PlayerGroupAnimation(int index, StudioPlayerInfo playerInfo, StudioType studioType)
    {
        Sex_Type playerSex = StudioData.GetPlayerSexType(playerInfo.m_Player);
        string aniTypes = playerSex == Sex_Type.Male ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;

        string aniClipName = string.Empty;
        if (studioType == StudioType.Lover)
        {
            int posId = playerSex == Sex_Type.Male ? 0 : 1;
            aniClipName = aniTypes + GetGroupClipNameByPos((uint)index, (byte)(posId));
        }
        else
        {
            aniClipName = aniTypes + GetGroupClipNameByPos((uint)(index), playerInfo.m_Position);
        }
        if (OwnerAni != null)
        {
            // Stand is crossfaded first and the group clip right after it, both stopping other
            // clips on the same layer.
            OwnerAni.CrossFade(AniMoveState.Stand.ToString(), 0.3f, PlayMode.StopSameLayer);
            OwnerAni.CrossFade(aniClipName, 0.3f, PlayMode.StopSameLayer);
        }

        StartCoroutine( FixedColliderPos() );
    }

    public void PlayerDefaultAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString(), 0.3f, PlayMode.StopSameLayer);
        }

        StartCoroutine( FixedColliderPos() );
    }

    /// <summary>
    /// Maps slots 0 to 3 onto the group action's m_Pos1Ani to m_Pos4Ani. An unknown action ID or
    /// any other slot yields an empty string, which leaves the caller's clip name as the bare sex
    /// prefix.
    /// </summary>
    private string GetGroupClipNameByPos(uint index, byte posId)
    {
        string clipName = string.Empty;
        CStudioGroupActionInfo info = StaticData.StudioInfoMgr.GetStudioActionGroupByID(index);
        if (info != null)
        {
            if (posId == 0)
            {
                clipName = info.m_Pos1Ani;
            }
            else if (posId == 1)
            {
                clipName = info.m_Pos2Ani;
            }
            else if (posId == 2)
            {
                clipName = info.m_Pos3Ani;
            }
            else if (posId == 3)
            {
                clipName = info.m_Pos4Ani;
            }
        }
        return clipName;
    }

    public void RemoveIndividualAnimation()
    {
        if (OwnerAni != null)
        {
            int individualCount = m_IndividualClips.Count;
            for (int i = 0; i < individualCount; i++)
            {
                OwnerAni.DestroyClip(m_IndividualClips[i]);
            }
            // The list is cleared only when OwnerAni exists, so the names survive a call made
            // without an animation component.
            m_IndividualClips.Clear();
        }
    }

    public void RemoveGroupAnimation()
    {
        if (OwnerAni != null)
        {
            int individualCount = m_GroupClips.Count;
            for (int i = 0; i < individualCount; i++)
            {
                OwnerAni.DestroyClip(m_GroupClips[i]);
            }
            m_GroupClips.Clear();
        }
    }

    /// <summary>
    /// Registers the clip and records its name in the list for its action type, so the Remove
    /// methods destroy exactly the clips that were added. Nothing is recorded when OwnerAni is
    /// null, and any other action type is registered but not tracked.
    /// </summary>
    private void AddAnimation(string aniName,string clipName,  StudioActionType actionType)
    {
        if (OwnerAni != null)
        {
            // ClampForever holds the last frame once the action ends, rather than looping or
            // stopping.
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), clipName, WrapMode.ClampForever, 2, 1);
            if (actionType == StudioActionType.Individual)
            {
                m_IndividualClips.Add(clipName);
            }
            else if (actionType == StudioActionType.Group)
            {
                m_GroupClips.Add(clipName);
            }
        }
    }

    /// <summary>
    /// 为玩家脚本添加拖动脚本
    /// </summary>
    private void AddDragScript()
    {
        // The collider and the drag component sit on a child object, so RemoveDragScript can
        // destroy both by destroying that one object.
        GameObject rolePlayer = OwnerPlayer.gameObject;
        GameObject playerDrag = new GameObject();
        playerDrag.transform.parent = rolePlayer.transform;
        playerDrag.transform.localPosition = Vector3.zero;
        playerDrag.transform.localScale = Vector3.one;
        playerDrag.layer = (int)GameLayer.Player;

        m_CapsuleCollider = playerDrag.AddComponent<CapsuleCollider>();
        // A vertical capsule (direction 1 is the Y axis) centred 1 unit up with height 2.2 spans
        // local Y from -0.1 to 2.1, with a radius of 0.25.
        m_CapsuleCollider.center = new Vector3(0, 1.0f, 0);
        m_CapsuleCollider.radius = 0.25f;
        m_CapsuleCollider.height = 2.2f;
        m_CapsuleCollider.direction = 1;

        playerDrag.AddComponent<Studio_PlayerDragItem>();
    }

    private void RemoveDragScript()
    {
        GameObject rolePlayer = OwnerPlayer.gameObject;
        if (rolePlayer != null && m_CapsuleCollider != null)
        {
            // Destroying the collider's GameObject also removes the Studio_PlayerDragItem that was
            // added with it.
            UnityEngine.Object.Destroy(m_CapsuleCollider.gameObject);
        }
        m_CapsuleCollider = null;

    }

    /// <summary>
    /// Offsets the collider horizontally to match the root bone after an animation change; it reads
    /// m_CapsuleCollider, so it relies on the drag collider still existing.
    /// </summary>
    private IEnumerator FixedColliderPos()
    {
        // Yields once before reading the bone, so the position is read on a later frame rather
        // than during the play call.
        yield return 2;
        Vector3 pos = m_CapsuleCollider.center;
        PlayerBase gtNewPlayer = OwnerPlayer;
        // Centre x becomes the negated root bone x, so a root bone at x 0.3 gives a centre x of
        // -0.3, while y and z keep the 1.0 and 0 set in AddDragScript.
        pos.x = -1 * gtNewPlayer.RootBonePos.x;
        m_CapsuleCollider.center = pos;
    }
    #endregion

    #endregion

  
}
