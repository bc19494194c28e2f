/*
 * Inspector-editable settings for an iTween move, turned into the hashtable iTween expects. The
 * target is either a Transform or a fixed vector, and the Transform wins when it is set. TweenHash
 * builds the table on first access and reuses it after that.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ITweenMoveToParam
{
    [SerializeField]
    private Transform m_TransTo;

    [SerializeField]
    private Vector3 m_VectorTo = Vector3.zero;

    [SerializeField]
    private bool m_IsLocal = true;

    [SerializeField]
    private float m_Time = 1f;

    [SerializeField]
    private iTween.EaseType m_EaseType = iTween.EaseType.linear;

    private Hashtable m_Hash;

    private bool m_RebuildHash = false;

    public bool IsLocal
    {
        get
        {
            // Reports false whenever a target Transform is set, because ToPos then returns that
            // transform's world position.
            return m_TransTo == null && m_IsLocal;
        }
    }

    public Vector3 ToPos
    {
        get
        {
            if (m_TransTo != null)
            {
                return m_TransTo.position;
            }
            return m_VectorTo;
        }
    }

    public Hashtable TweenHash
    {
        get
        {
            if (m_Hash == null)
                BuildHash();
            return m_Hash; 
        }
    }

    private void BuildHash()
    {
        if (m_Hash == null)
            m_Hash = new Hashtable();
        else
            m_Hash.Clear();

        if (m_TransTo != null)
        {
            // The Transform itself is passed rather than its position, and "islocal" is left out
            // in this case.
            m_Hash.Add("position", m_TransTo);
        }
        else
        {
            m_Hash.Add("position", m_VectorTo);
            m_Hash.Add("islocal", m_IsLocal);
        }

        // Time and ease type are added in both cases.
        m_Hash.Add("time", m_Time);
        m_Hash.Add("easetype", m_EaseType);
    }
}
