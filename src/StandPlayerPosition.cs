/*
 * Serializable holder of player stand-point transforms, exposed read-only through
 * IStandPlayerPosition.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;

[Serializable]
public class StandPlayerPosition : IStandPlayerPosition
{
    public Transform[] m_PlayerPosition;

    public Transform[] PlayerPosition { get { return m_PlayerPosition; } }
 
}
