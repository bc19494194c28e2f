/*
 * Drives one tappable ball through its PlayMaker FSM. Properties map onto the FSM's IsOneClick,
 * IsComplete and InGroup bools, and lifecycle calls become FSM events. Press and drag input goes
 * to the TranditionalOperator in ElementOp, which is also ticked from this ball's Update.
 */
using System;

using UnityEngine;

using PrideLor.Client.Common;
using HutongGames.PlayMaker;

public class TranditionalBall : TranditionalElement
{
    [SerializeField]
    private ParticleSystem m_ps;

    [SerializeField]
    private UISprite m_Handle;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    public UISprite Handle
    {
        get { return m_Handle; }
    }

    public override ElemType Type
    {
        get
        {
            return ElemType.Ball;
        }
    }

    /// <summary>
    /// Only a count of exactly 1 sets IsOneClick; 0, 2 or any other value clears it. A missing FSM
    /// or variable makes the set do nothing.
    /// </summary>
    public int ClickCount
    {
        set
        {
            if (m_FSM != null)
            {
                FsmBool isOneClickCompleted = m_FSM.Fsm.GetFsmBool("IsOneClick");
                if (isOneClickCompleted != null)
                {
                    if (value == 1)
                    {
                        isOneClickCompleted.Value = true;
                    }
                    else
                    {
                        isOneClickCompleted.Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads false when the FSM or its IsComplete bool is missing.
    /// </summary>
    public override bool IsComplete
    {
        get 
        {
            if (m_FSM != null)
            {
                FsmBool isOneClickCompleted = m_FSM.Fsm.GetFsmBool("IsComplete");
                if (isOneClickCompleted != null)
                {
                    return isOneClickCompleted.Value;
                }
            }
            return false; 
        }
    }

    /// <summary>
    /// Writes nothing when the FSM or its InGroup bool is missing.
    /// </summary>
    public bool BInGroup
    {
        set
        {
            if (m_FSM != null)
            {
                FsmBool isInGroup = m_FSM.Fsm.GetFsmBool("InGroup");
                if (isInGroup != null)
                {
                    isInGroup.Value = value;
                }
            }
        }
    }

    /// <summary>
    /// Both press and release fire the FSM event and the particles; the operator is told which
    /// one it is.
    /// </summary>
    void OnPress(bool bPress)
    {
        if (m_FSM)
            m_FSM.SendEvent("OnPress");
        if (m_ps)
        {
            m_ps.Play();
        }
        ElementOp.OnElementPress(this, bPress);
    }

    void OnDrag()
    {
        ElementOp.OnElementDrag();
    }

    public override void Enable()
    {
        m_FSM.SendEvent("OnEnable");
    }

    public override void Reset()
    {
        m_FSM.SendEvent("OnReset");
    }

    /// <summary>
    /// The base activates the object before the FSM starts.
    /// </summary>
    public override void Begin()
    {
        base.Begin();
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// A None rank sends the failure event and any other rank the success event. The FSM and
    /// particles stop before the base clears ElementOp and hides the ball.
    /// </summary>
    public override void End(BeatResultRank rank)
    {
        if (rank == BeatResultRank.None)
        {
            m_FSM.SendEvent("EndRoundFailed");
        }
        else
        {
            m_FSM.SendEvent("EndRoundSucceed");
        }
        m_FSM.Fsm.Stop();
        if (m_ps)
        {
            m_ps.Stop();
            m_ps.Clear();
        }
        base.End(rank);
    }

    /// <summary>
    /// Runs only while the ball is active. End clears ElementOp in the same call that deactivates
    /// it, so Update never sees it cleared.
    /// </summary>
    void Update()
    {
        ElementOp.OnUpdate();
    }
}
