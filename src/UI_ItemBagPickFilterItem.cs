/*
 * A filter button for the item bag picker. It reports its serialized filter to the registered
 * handler on click, and keeps the last value passed to Show so the controller can gather items
 * only for visible categories.
 */
using UnityEngine;

public class UI_ItemBagPickFilterItem : MonoBehaviour
{
    [SerializeField]
    ItemBagFilter                 m_Filter;

    private bool                  m_IsShow;
    private IItemBagFilterHandler m_Handler;

    public ItemBagFilter Filter
    {
        get
        {
            return m_Filter;
        }
    }

    public bool IsShow
    {
        get
        {
            return m_IsShow;
        }
    }

    public void InitHandler(IItemBagFilterHandler handler)
    {
        m_Handler = handler;
    }

    public void OnClick()
    {
        if (m_Handler != null)
        {
            m_Handler.OnClickFilter(m_Filter);
        }
    }

    public void Show(bool active)
    {
        m_IsShow = active;
        gameObject.SetActive(active);
    }
}
