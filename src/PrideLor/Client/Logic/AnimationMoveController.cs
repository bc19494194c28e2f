using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// Keeps a walking player's clip in step with its motor: when the motor starts or stops moving,
    /// the player's style cross-fades to the Move or Stand clip.
    /// </summary>
    public class AnimationMoveController : MonoBehaviour
    {
        private PlayerBase m_Player;
        private bool m_HasState = false;
        private AniMoveState m_LastState = AniMoveState.Stand;

        void Awake()
        {
            m_Player = GetComponent<PlayerBase>();
        }

        void Update()
        {
            if (m_Player == null || m_Player.RoleStyle == null)
            {
                return;
            }
            PlayerMovementMotor motor = m_Player.MovementMotor;
            AniMoveState state = (motor != null && motor.IsMoving) ? AniMoveState.Move : AniMoveState.Stand;
            if (!m_HasState || state != m_LastState)
            {
                m_HasState = true;
                m_LastState = state;
                m_Player.RoleStyle.PlayMoveAnimation(state);
            }
        }
    }
}
