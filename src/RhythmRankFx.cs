/*
 * Rank effect that is moved to a position and started or stopped through "effectin" and
 * "effectout" FSM events; it exposes its rank and a configurable duration.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class RhythmRankFx:MonoBehaviour
{
    [SerializeField]
    private BeatResultRank m_ResultRank;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    [SerializeField]
    private float m_Duration = 0.5f; // 秒

    public BeatResultRank ResultRank{
        get{
            return m_ResultRank;
        }
    }

    public float Duration
    {
        set{m_Duration = value;}
        get{
            return m_Duration;
        }
    }

    public void PlayInPostion(Vector3 pos)
    {
        // The effect appears 0.2 world units above the given point, and the caller's vector is not
        // changed because it is passed by value.
        pos.y += 0.2f;
        gameObject.transform.position = pos;
        if(m_FSM != null){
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
