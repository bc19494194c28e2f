/*
 * Hosts the normal message list: initializing hides the option popup and refreshes the list items,
 * clearing only hides the popup, and delete-all clears the items before refreshing the tip state.
 */
using UnityEngine;

public class MsgBoxUI_Normal : MonoBehaviour
{
    [SerializeField]
    private MsgBoxUI_ItemList                   m_MsgBoxList;
    [SerializeField]
    private GameObject                              m_MsgOptionListObj;

    public void InitNormal()
    {
        m_MsgOptionListObj.SetActive(false);
        m_MsgBoxList.RefresItems();
    }

    public void ClearNormal()
    {
        m_MsgOptionListObj.SetActive(false);
    }


    private void OnClick_DelAll()
    {
        m_MsgBoxList.ClearMsgItems();
        m_MsgBoxList.RefreshTipState(true);
    }
}
