/*
 * A clickable tutorial ball whose state lives in a PlayMaker FSM. Its setters and IsComplete read
 * or write FSM bools, lifecycle calls send FSM events, and presses, drags and per-frame updates go
 * to the owning operator in ElementOp.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class GuideBall : GuideElement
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

    public override GuideElement.ElemType Type
    {
        get { return ElemType.Ball; }
    }

    /// <summary>
    /// Only a value of 1 sets IsOneClick true; any other count sets it false. A missing FSM or
    /// variable is ignored.
    /// </summary>
    public int ClickCount
    {
        set
        {
            if (m_FSM != null)
            {
                HutongGames.PlayMaker.FsmBool _b = m_FSM.Fsm.GetFsmBool("IsOneClick");
                if (_b != null)
                {
                    if (value == 1)
                    {
                        _b.Value = true;
                    }
                    else
                    {
                        _b.Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports false when the FSM or its IsComplete variable is missing.
    /// </summary>
    public override bool IsComplete
    {
        get 
        {
            if (m_FSM != null)
            {
                HutongGames.PlayMaker.FsmBool _b = m_FSM.Fsm.GetFsmBool("IsComplete");
                if (_b != null)
                {
                    return _b.Value;
                }
            }

            return false; 
        }
    }

    public bool BInGroup
    {
        set
        {
            if (m_FSM != null)
            {
                HutongGames.PlayMaker.FsmBool _b = m_FSM.Fsm.GetFsmBool("InGroup");
                if (_b != null)
                {
                    _b.Value = value;
                }
            }
        }
    }

    #region UI
    /// <summary>
    /// Fires on both press and release; the FSM event and particle play happen each time, while
    /// bPress tells the operator which one it was.
    /// </summary>
    void OnPress(bool bPress) 
    {
        if (m_FSM)
        {
            m_FSM.SendEvent("OnPress");
        }

        if (m_ps)
        {
            m_ps.Play();
        }

        // Reports the press or release state; ElementOp must be set or this
        // throws.
        ElementOp.OnElementPress(this,bPress);
    }

    private void OnDrag()
    {
        ElementOp.OnElementDrag();
    }
    #endregion //UI

    public override void Enable()
    {
        m_FSM.SendEvent("OnEnable");
    }

	public override void Reset()
	{
		m_FSM.SendEvent("OnReset");
	}

    /// <summary>
    /// The base call activates the object before the FSM is started.
    /// </summary>
    public override void Begin()
    {
        base.Begin();
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// The FSM gets the success or failure event before it is stopped. Particles are stopped and
    /// cleared, then the base call clears the index and operator and hides the ball.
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

    /// <summary>
    /// Ticks the operator every frame the ball is active.
    /// </summary>
    private void Update()
    {
        ElementOp.OnUpdate();
    }
}
