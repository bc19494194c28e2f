using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Vehicle;

/// <summary>
/// How a player behaves in one kind of scene (world, room, stage, ...). The player adds the style
/// of its CurrentStyle to its object; the style adds its clips to the body once it is created
/// (OnBodyCreated) and removes them when it is replaced (BeRemoved).
/// </summary>
public class PlayerStyle : MonoBehaviour
{
    private PlayerBase m_OwnerPlayer;
    private bool m_HasAwaked = false;
    private uint m_CurVehicle = 0;
    private int m_CurVehiclePos = 0;
    private uint m_CurVehicleOwner = 0;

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

    /// <summary>
    /// The vehicle the player sits on now (its own or another's), 0 for none.
    /// </summary>
    public uint CurVehicle
    {
        get { return m_CurVehicle != 0 ? m_CurVehicle : (OwnerPlayer != null ? OwnerPlayer.CurrentVehicleID : 0); }
    }

    public int CurVehiclePos
    {
        get { return m_CurVehiclePos; }
    }

    public uint CurVehicleOwner
    {
        get { return m_CurVehicleOwner; }
    }

    /// <summary>
    /// Seats the player on another player's vehicle (vehicleID 0 gets it off) and replays its
    /// move clips.
    /// </summary>
    public void ChangeOtherVehicleAnimation(uint vehicleID, int vehiclePos, uint ownerID)
    {
        m_CurVehicle = vehicleID;
        m_CurVehiclePos = vehicleID != 0 ? vehiclePos : 0;
        m_CurVehicleOwner = vehicleID != 0 ? ownerID : 0;
        ChangeMoveAnimation();
    }

    public IEnumerator AddVehicleAnimationWithInfo(uint ownerID, int vehiclePos, VehicleInfo info)
    {
        ChangeOtherVehicleAnimation(info != null ? info.m_nVehicleID : 0, vehiclePos, ownerID);
        yield return null;
    }

    /// <summary>
    /// The genes a badge item gives, by gene id (the item table carries none: empty).
    /// </summary>
    public Dictionary<ushort, GeneInfo> GetBadgeGeneInfo(uint itemType)
    {
        return new Dictionary<ushort, GeneInfo>();
    }

    /// <summary>
    /// Replays the move clips after a cloth that changes them (wings) was tried on a slot.
    /// </summary>
    public void ChangeMoveAnimation(uint itemType, ItemCloth_Type clothType)
    {
        ChangeMoveAnimation();
    }

    /// <summary>
    /// Adds the moving clip (a blank one where no clip file exists) beside the standing one.
    /// </summary>
    protected void AddMoveAnimatin()
    {
        if (OwnerAni != null && OwnerAni.GetClip(AniMoveState.Move.ToString()) == null)
        {
            OwnerAni.AddClip(null, AniMoveState.Move.ToString(), WrapMode.Loop, 1, 1f);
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
