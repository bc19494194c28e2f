/*
 * A clickable sort option that passes its serialized SortType to the registered sort handler, and
 * ignores clicks until one is registered.
 */
using PrideLor.Client.Logic.Mall;
using UnityEngine;

public class SortTypeItem : MonoBehaviour
{
    [SerializeField]
    SortType      m_Type;

    private IOnSortHandle<SortType> m_Handle = null;

    public void RegistHandle(IOnSortHandle<SortType> handle)
    {
        m_Handle = handle;
    }

    void OnClick()
    {
        if (m_Handle != null)
        {
            m_Handle.OnSort(m_Type);
        }
    }
}
