/*
 * Moves this object to the serialized pad x and y while keeping its z, then multiplies its scale
 * and the start size of each assigned particle system by m_PadScale; repeated calls compound the
 * scaling.
 */
using PrideLor.Client.Logic.Room;
using UnityEngine;

public class AuditionAdjustItem : MonoBehaviour
{
    [SerializeField]
    private float m_PadScale;

    [SerializeField]
    private ParticleSystem[] m_Effect;

    [SerializeField]
    private Vector3 m_PadPos = Vector3.zero;

    public void Adjust()
    {
        Vector3 pos = transform.localPosition;
        pos.x = m_PadPos.x;
        pos.y = m_PadPos.y;
        transform.localPosition = pos;
        transform.localScale *= m_PadScale;

        for (int i = 0; i < m_Effect.Length; i++)
        {
            ParticleSystem fx = m_Effect[i];
            if (fx != null)
                fx.startSize *= m_PadScale;
        }
    }

}
