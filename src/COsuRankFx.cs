/*
 * Places a rank effect and starts or stops it through PlayMaker events. PlayInPostion moves the
 * object and sends "effectin", and Stop sends "effectout". Neither sends anything when no FSM is
 * assigned. ResultRank and Duration are only stored here.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// ϸ
/// </summary>
public class COsuRankFx : MonoBehaviour
{
    /// <summary>
    /// ̿FSM
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_FSM;

    /// <summary>
    /// ͳηְ
    /// Ч
    /// </summary>
    [SerializeField]
    private BeatResultRank m_ResultRank = BeatResultRank.Bad;
    public BeatResultRank ResultRank
    {
        set
        {
            m_ResultRank = value;
        }
        get
        {
            return m_ResultRank;
        }
    }

    /// <summary>
    /// ͶʱЧһʱ䵽ˢDurationˡ ̿Ч
    /// </summary>
    [SerializeField]
    private float m_Duration = 0.5f;
    public float Duration
    {
        get { return m_Duration; }
        set { m_Duration = value; }
    }

    public void PlayInPostion(Vector3 pos)
    {
        // The effect appears 0.2 world units above the given point, and the caller's vector is not
        // changed.
        pos.y += 0.2f;
        this.gameObject.transform.position = pos;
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
