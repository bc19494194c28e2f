/*
 * Places a rank effect slightly above a given point and drives its PlayMaker state machine with
 * "effectin" to show and "effectout" to hide it; both calls do nothing when no state machine is
 * assigned.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CSuperOsuRankFx : MonoBehaviour
{
    [SerializeField]
    private BeatResultRank m_ResultRank;
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private float m_Duration = 0.5f;
    public BeatResultRank ResultRank
    {
        get { return m_ResultRank; }
        set { m_ResultRank = value; }
    }
    
    public float Duration
    {
    	get { return m_Duration; }
    	set { m_Duration = value; }
    }
    
    public void PlayInPostion(Vector3 pos)
    {
        pos.y += 0.2f;
        gameObject.transform.position = pos;
        if (m_FSM != null)
        {
            m_FSM.SendEvent("effectin");
        }
    }

    public void Stop()
    {
        if (m_FSM != null)
        {
            m_FSM.SendEvent("effectout");
        }
    }
}
