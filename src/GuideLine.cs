/*
 * A connecting line element driven by a PlayMaker FSM. Unlike the ball, Enable starts the FSM, and
 * Reset restarts it by stopping and then starting it.
 */
using UnityEngine;

using PrideLor.Client.Common;

public class GuideLine : GuideElement 
{
	[SerializeField]
	private PlayMakerFSM m_FSM;

    [SerializeField]
    private GameObject EndPoint;
    
    [SerializeField]
    private ParticleSystem m_ps;

    //终点位置
    public Transform EndPosition
    {
        get { return EndPoint.transform; }
    }

    public override GuideElement.ElemType Type
    {
        get { return GuideElement.ElemType.Line; }
    }

    #region Virutal Override
    public override void Enable()
    {
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// Same teardown as the ball: the result event is sent, the FSM is stopped and the particles
    /// are cleared, then the base call clears the operator and hides the line.
    /// </summary>
    public override void End(BeatResultRank rank)
    {
        if (rank == BeatResultRank.Miss)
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
    #endregion //Virutal Override

    /// <summary>
    /// Plays the particles, if any, and signals the FSM that the line was completed.
    /// </summary>
    public void Accomplish()
    {
        if (m_ps != null)
        {
            m_ps.Play();
        }
        m_FSM.SendEvent("OnAccomplish");
    }

	public override void Reset()
	{
		m_FSM.Fsm.Stop();
		m_FSM.Fsm.Start();
	}
}
