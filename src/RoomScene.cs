using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;

/// <summary>
/// The waiting-room scene logic on the scene root: the four dancer and four audience seats (the
/// scene's Room_PlayerPosition objects), their open or closed state, each dancer seat's player
/// state and host mark, the team colour of its light curtain, and the stage backdrop chosen.
/// </summary>
public class RoomScene : IScenceType
{
    private const int SEAT_COUNT = 4;

    private byte m_SceneID = 0;
    private bool m_HasScene = false;
    private RoomPosState[] m_DancerPosState = new RoomPosState[SEAT_COUNT];
    private RoomPosState[] m_AudiencePosState = new RoomPosState[SEAT_COUNT];
    private RoleRoomState[] m_PlayerState = new RoleRoomState[SEAT_COUNT];
    private bool[] m_IsHost = new bool[SEAT_COUNT];
    private bool[] m_HasPlayer = new bool[SEAT_COUNT];
    private RoomTeamColor[] m_CurtainColor = new RoomTeamColor[SEAT_COUNT];

    public byte SceneID
    {
        get { return m_SceneID; }
    }

    /// <summary>
    /// Puts the dancers on their seats; with bNewStyle they take the room style.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                Transform seat = GetSeat(RoleRoomType.Dancer, i);
                if (seat != null)
                {
                    player.cachedTransform.position = seat.position;
                    player.cachedTransform.rotation = seat.rotation;
                }
                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Room;
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Shows the stage backdrop of the chosen scene; the same scene is kept unless forced.
    /// </summary>
    public void ChangeScene(byte sceneID)
    {
        ChangeScene(sceneID, false);
    }

    public void ChangeScene(byte sceneID, bool force)
    {
        if (force || !m_HasScene || m_SceneID != sceneID)
        {
            m_HasScene = true;
            m_SceneID = sceneID;
        }
    }

    public void ClosePos(int pos)
    {
        ChangePosState(RoleRoomType.Dancer, pos, RoomPosState.Close);
    }

    public void ChangePosState(RoleRoomType type, int pos, RoomPosState state)
    {
        ChangePosState(type, pos, state, false);
    }

    /// <summary>
    /// Opens or closes a seat; a closed dancer seat loses its player state and curtain.
    /// </summary>
    public void ChangePosState(RoleRoomType type, int pos, RoomPosState state, bool fromServer)
    {
        if (pos < 0 || pos >= SEAT_COUNT)
        {
            return;
        }
        if (type == RoleRoomType.Dancer)
        {
            m_DancerPosState[pos] = state;
            if (state == RoomPosState.Close)
            {
                m_HasPlayer[pos] = false;
                m_IsHost[pos] = false;
                m_PlayerState[pos] = RoleRoomState.None;
                m_CurtainColor[pos] = RoomTeamColor.NONE;
            }
        }
        else if (type == RoleRoomType.Audience)
        {
            m_AudiencePosState[pos] = state;
        }
    }

    public void ChangePlayerState(int pos, RoleRoomState state, bool isHost, bool hasPlayer)
    {
        if (pos >= 0 && pos < SEAT_COUNT)
        {
            m_PlayerState[pos] = state;
            m_IsHost[pos] = hasPlayer && isHost;
            m_HasPlayer[pos] = hasPlayer;
        }
    }

    public void SetLightCurtainState(int pos, RoomTeamColor color)
    {
        if (pos >= 0 && pos < SEAT_COUNT)
        {
            m_CurtainColor[pos] = color;
        }
    }

    /// <summary>
    /// The seat objects that take clicks and drags (each holds a Room_PlayerPosition).
    /// </summary>
    public GameObject[] GetEventListeners()
    {
        Room_PlayerPosition[] seats = GetComponentsInChildren<Room_PlayerPosition>(true);
        GameObject[] listeners = new GameObject[seats.Length];
        for (int i = 0; i < seats.Length; i++)
        {
            listeners[i] = seats[i].gameObject;
        }
        return listeners;
    }

    private Transform GetSeat(RoleRoomType type, int pos)
    {
        Room_PlayerPosition[] seats = GetComponentsInChildren<Room_PlayerPosition>(true);
        for (int i = 0; i < seats.Length; i++)
        {
            if (seats[i].PlayerType == type && seats[i].PlayerPos == pos)
            {
                return seats[i].transform;
            }
        }
        return null;
    }
}
