/*
 * Line element whose behaviour lives in a PlayMaker FSM; the lifecycle calls are forwarded as FSM
 * start, stop and named events, and a particle effect plays while the line is accomplished.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class TranditionalLine : TranditionalElement
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private GameObject EndPoint;
    [SerializeField]
    private ParticleSystem m_ps;

    public override TranditionalElement.ElemType Type
    {
        get { return TranditionalElement.ElemType.Line; }
    }

    public Transform EndPosition
    {
        get { return EndPoint.transform; }
    }

    public override void Enable()
    {
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// Only None sends the failed event; Miss and every other rank send the succeed one. The event
    /// goes out before the FSM is stopped, and the particles are stopped and cleared before the
    /// base End runs.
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
    /// Restarts the particles on every call, then tells the FSM the line is done.
    /// </summary>
    public void Accomplish()
    {
        if (m_ps != null)
        {
            m_ps.Play();
        }
        m_FSM.SendEvent("OnAccomplish");
    }

    /// <summary>
    /// Stopping and then starting the FSM returns it to its start state and clears any progress.
    /// </summary>
    public override void Reset()
    {
        m_FSM.Fsm.Stop();
        m_FSM.Fsm.Start();
    }
}
