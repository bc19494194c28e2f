using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;

/// <summary>
/// The dance-stage scene logic on the scene root. The stage's stand spots are the first stand
/// group of the scene; the dancers of the room take the spots in seat order, so the first dancer
/// stands on spot 0, the centre.
/// </summary>
public class StageScene : IScenceType
{
    private const int SEAT_COUNT = 4;

    [SerializeField]
    private PlayMakerFSM m_HeartBeatEffect;

    /// <summary>
    /// The heart-beat match's effect graph; made on first use when the scene has none.
    /// </summary>
    public PlayMakerFSM HeartBeatEffect
    {
        get
        {
            if (m_HeartBeatEffect == null)
            {
                GameObject go = new GameObject("HeartBeatEffect");
                go.transform.parent = transform;
                m_HeartBeatEffect = go.AddComponent<PlayMakerFSM>();
            }
            return m_HeartBeatEffect;
        }
    }

    /// <summary>
    /// The number of stand spots on the stage.
    /// </summary>
    public int DancerCount
    {
        get { return StandSpots.Length; }
    }

    /// <summary>
    /// The stand spot of a room seat, or -1 when no dancer sits there.
    /// </summary>
    public int GetStagePos(int roomPos)
    {
        int spot = 0;
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            if (RoomData.GetRoomPlayerByPos(i) != null)
            {
                if (i == roomPos)
                {
                    return spot;
                }
                spot++;
            }
        }
        return -1;
    }

    /// <summary>
    /// The world position of a stand spot; Vector3.zero for a spot the stage does not have.
    /// </summary>
    public Vector3 GetStandPosition(int spot)
    {
        Transform[] spots = StandSpots;
        if (spot >= 0 && spot < spots.Length && spots[spot] != null)
        {
            return spots[spot].position;
        }
        return Vector3.zero;
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        Transform[] spots = StandSpots;
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                int spot = GetStagePos(i);
                if (spot >= 0 && spot < spots.Length && spots[spot] != null)
                {
                    player.cachedTransform.position = spots[spot].position;
                    player.cachedTransform.rotation = spots[spot].rotation;
                }
                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Stage;
                }
            }
        }
        yield return null;
    }

    private Transform[] StandSpots
    {
        get
        {
            SceneBehaviourBase behaviour = GetComponent<SceneBehaviourBase>();
            if (behaviour != null)
            {
                IStandPlayerPosition[] stands = behaviour.StandPlayerPosition;
                if (stands != null && stands.Length > 0 && stands[0] != null && stands[0].PlayerPosition != null)
                {
                    return stands[0].PlayerPosition;
                }
            }
            return new Transform[0];
        }
    }
}
