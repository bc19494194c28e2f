using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// How a player behaves in one kind of scene (world, room, stage, ...). The player adds the style
/// of its CurrentStyle to its object; the style adds its clips to the body once it is created
/// (OnBodyCreated) and removes them when it is replaced (BeRemoved).
/// </summary>
public class PlayerStyle : MonoBehaviour
{
    private PlayerBase m_OwnerPlayer;
    private bool m_HasAwaked = false;

    public virtual PlayerStyleType StyleType
    {
        get { return PlayerStyleType.None; }
    }

    public virtual PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public virtual bool NeedChatBubble
    {
        get { return true; }
    }

    public virtual bool CanMove
    {
        get { return false; }
    }

    public PlayerBase OwnerPlayer
    {
        get
        {
            if (m_OwnerPlayer == null)
            {
                m_OwnerPlayer = GetComponent<PlayerBase>();
            }
            return m_OwnerPlayer;
        }
    }

    public PlayerAnimation OwnerAni
    {
        get { return OwnerPlayer != null ? OwnerPlayer.RoleAni : null; }
    }

    public bool HasAwaked
    {
        get { return m_HasAwaked; }
    }

    public bool HasVehicle
    {
        get { return OwnerPlayer != null && OwnerPlayer.RoleAttr != null && OwnerPlayer.RoleAttr.VehicleID != 0; }
    }

    void Awake()
    {
        m_HasAwaked = true;
        OnAwake();
    }

    public virtual void OnAwake()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public virtual void ReAwake()
    {
    }

    public virtual void OnBodyCreated()
    {
        AddWalkAnimation();
        if (CanMove)
        {
            AddMovingScript();
        }
    }

    public virtual void BeRemoved()
    {
        RemoveWalkAnimation();
        RemoveMovingScript();
    }

    public virtual void AddWalkAnimation()
    {
    }

    public virtual void RemoveWalkAnimation()
    {
    }

    public virtual void AddMovingScript()
    {
    }

    public virtual void RemoveMovingScript()
    {
    }

    public virtual void RefreshVIPAnimation()
    {
    }

    protected bool IsNeedTransIdleAni()
    {
        return OwnerPlayer != null && OwnerPlayer.RoleAttr != null && OwnerPlayer.RoleAttr.TransformID != 0;
    }

    protected void UseTransformAnimation()
    {
        AddWalkAnimationClip(AniMoveState.Stand.ToString());
    }

    private void AddWalkAnimationClip(string name)
    {
        if (OwnerAni != null && OwnerAni.GetClip(name) != null)
        {
            OwnerAni.CrossFade(name);
        }
    }

    public void ChangeMoveAnimation()
    {
        RemoveWalkAnimation();
        AddWalkAnimation();
    }

    public void PlayMoveAnimation(AniMoveState state)
    {
        AddWalkAnimationClip(state.ToString());
    }

    protected void UpdateVehicleAnimation()
    {
    }
}
