using System.Collections.Generic;
using PrideLor.Client.Logic.MsgBox;
using UnityEngine;

/// <summary>
/// The list of the queued message box entries, one MsgBoxUI_Item each, newest first.
/// </summary>
public class MsgBoxUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private MsgBoxUI_OptionList m_OptionList;
    [SerializeField]
    private GameObject m_TipObj;

    private List<MsgBoxUI_Item> m_listItems = new List<MsgBoxUI_Item>();

    public void RefresItems()
    {
        DestroyItems();
        List<MsgBoxInfo> listMsg = MsgBoxData.ListMsg;
        for (int i = listMsg.Count - 1; i >= 0; i--)
        {
            GameObject go = m_ItemPrefab != null ? NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab) : NGUITools.AddChild(m_Grid.gameObject);
            go.SetActive(true);
            MsgBoxUI_Item item = go.GetComponent<MsgBoxUI_Item>();
            if (item == null)
            {
                item = go.AddComponent<MsgBoxUI_Item>();
            }
            item.InitItem(listMsg[i], m_OptionList);
            m_listItems.Add(item);
        }
        m_Grid.Reposition();
        RefreshTipState(false);
    }

    /// <summary>
    /// Removes every entry, from the box as well as from the list.
    /// </summary>
    public void ClearMsgItems()
    {
        MsgBoxData.ClearMsg();
        DestroyItems();
    }

    /// <summary>
    /// Shows the empty-list tip when forced or when no entry is left.
    /// </summary>
    public void RefreshTipState(bool bForce)
    {
        if (m_TipObj != null)
        {
            m_TipObj.SetActive(bForce || m_listItems.Count == 0);
        }
    }

    /// <summary>
    /// An entry that was opened or ignored leaves the box; the list is rebuilt.
    /// </summary>
    public void RefreshItemWhenOpen(MsgBoxInfo info, MsgBoxInfoType type)
    {
        MsgBoxData.RemoveMsg(info);
        RefresItems();
    }

    private void DestroyItems()
    {
        for (int i = 0; i < m_listItems.Count; i++)
        {
            if (m_listItems[i] != null)
            {
                Destroy(m_listItems[i].gameObject);
            }
        }
        m_listItems.Clear();
    }
}
