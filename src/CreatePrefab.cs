using System;
using UnityEngine;

/// <summary>
/// Serializable helper that keeps one instance of a prefab under a fixed parent and reuses it.
/// </summary>
[Serializable]
public class CreatePrefab
{
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private Transform m_Parent;//创建出的物体的父节点
    [SerializeField]
    private Vector3 m_Pos = Vector3.zero;

    private GameObject m_Go;

    public T CreateItemPrefab<T>() where T : Component
    {
        T com = null;
        CreateItemPrefab();
        if (m_Go != null)
        {
            com = m_Go.GetComponent<T>();
        }
        // Null when nothing was created or the instance lacks T.
        return com;
    }

    public void CreateItemPrefab()
    {
        // Reuses the existing instance; repeat calls only re-parent and reset it.
        if (m_Go == null)
        {
            m_Go = UnityEngine.Object.Instantiate(m_Prefab) as GameObject;
        }
        if (m_Go != null)
        {
            m_Go.gameObject.SetActive(true);
            m_Go.transform.parent = m_Parent;
            // Scale and position are reset after parenting so the parent's transform does not
            // distort the item.
            m_Go.transform.localScale = Vector3.one;
            m_Go.transform.localPosition = m_Pos;
            GlobalFunc.SetFont(m_Go);
        }
    }


    public void ReleaseItem()
    {
        if (m_Go != null)
        {
            UnityEngine.Object.Destroy(m_Go);
        }
        // Cleared in every case so the next create makes a fresh instance.
        m_Go = null;
    }

}
