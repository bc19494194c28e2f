using UnityEngine;

/// <summary>
/// The heart that flies from a dancer to the partner they picked: it moves to the target over
/// m_fFlyTime seconds and is then removed.
/// </summary>
public class HeartBeatSelectEffect : MonoBehaviour
{
    [SerializeField]
    private float m_fFlyTime = 0.5f;

    private Transform m_Target;
    private Vector3 m_From;
    private float m_fElapsed;

    public void StartSpringPos(Transform target)
    {
        m_Target = target;
        m_From = transform.position;
        m_fElapsed = 0f;
    }

    void Update()
    {
        if (m_Target == null)
        {
            return;
        }
        m_fElapsed += Time.deltaTime;
        float t = m_fFlyTime > 0f ? Mathf.Clamp01(m_fElapsed / m_fFlyTime) : 1f;
        transform.position = Vector3.Lerp(m_From, m_Target.position, t);
        if (t >= 1f)
        {
            m_Target = null;
            Destroy(gameObject);
        }
    }
}
