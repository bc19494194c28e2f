/*
 * Provides a pool that hands out components instantiated from a prefab under one parent and
 * recycles them. CacheItemBase is a base for pooled items, carrying an init flag and an empty hide
 * hook. Items are never removed from the pool. ResetCache hides them all, and OccupyItem reuses
 * them in list order before instantiating new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region detail class
public abstract class CacheItemBase : MonoBehaviour {
    internal bool m_HasInit = false;

    public virtual void OnHideItem()
    {
    }

    public bool HasInit() { return m_HasInit; }
}
#endregion

#region component cache
//-----------------------------ComponentCache 采用资源预制件方式--------------------------------//
public class ComponentCache<T> where T : Component {

    /// <summary>
    /// Items at indices below this count are in use, and the next OccupyItem hands out the one at
    /// this index.
    /// </summary>
    int mOccupyCount = 0;
    GameObject m_Preb = null;
    Transform m_ItemParent = null;
    List<T> m_ItemList = new List<T>();

    public ComponentCache(GameObject preb,Transform parent)
    {
        this.m_Preb = preb;
        this.m_ItemParent = parent;
    }

    public void ResetCache()
    {
        mOccupyCount = 0;
        // The count is reset first, so this loop hides every pooled item.
        for (int i = mOccupyCount; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    public T OccupyItem()
    {
        T item = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject itemObj = GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                item = itemObj.GetComponent<T>();
                // If the prefab has no T component, the new object is destroyed, null is returned
                // and the count stays unchanged.
                if (item != null)
                {
                    m_ItemList.Add(item);
                    // item add to parent
                    AddItemToParent(itemObj);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    GameObject.Destroy(itemObj);
                }
            }
        }
        return item;
    }

    void AddItemToParent(GameObject go)
    {
        go.transform.parent = m_ItemParent;
        go.SetActive(true); // the UIPanel widgit need active true
        // pos
        Vector3 scale = go.transform.localScale;
        // The local scale, as read after parenting, is multiplied by the parent's lossyScale. For
        // example, (1,1,1) under a parent with lossyScale (0.5,0.5,1) becomes (0.5,0.5,1).
        go.transform.localScale = Vector3.Scale(scale, m_ItemParent.lossyScale);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
    }
}
#endregion
