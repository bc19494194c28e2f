/*
 * Rotates the object in fixed steps. Every m_nSpaceTime seconds, it adds m_nSpaceEuler to an
 * accumulated Euler angle that starts at zero and applies it as the local rotation.
 */
using UnityEngine;

public class TweenRotationEx : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        transform.localRotation = Quaternion.Euler(m_v3Euler);
        m_nTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        m_nTimer += Time.deltaTime;
        if(m_nTimer >= m_nSpaceTime)
        {
            m_v3Euler += m_nSpaceEuler;
            transform.localRotation = Quaternion.Euler(m_v3Euler);
            // Subtracting the interval instead of resetting keeps the leftover time; e.g. an
            // interval of 0.5 with the timer at 0.6 leaves 0.1. Only one step is taken per frame.
            m_nTimer -= m_nSpaceTime;
        }
    }

    #region Serialize
    [SerializeField] float m_nSpaceTime;
    [SerializeField] Vector3 m_nSpaceEuler = Vector3.zero;
    #endregion

    #region Help
    float m_nTimer;
    Vector3 m_v3Euler = Vector3.zero;
    #endregion
}
