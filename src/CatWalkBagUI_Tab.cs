/*
 * Drop-down tab menu for the cat-walk bag. Choosing a tab closes the menu, shows that tab's name
 * on the main button and lists the other tabs as items. It then switches the bag page, or first
 * asks the server for the "my best" data if it has not been loaded yet.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;

public class CatWalkBagUI_Tab : MonoBehaviour {

    [SerializeField]
    private ItemBagControl m_ItemBagControl;
    [SerializeField]
    private UILabel m_txtCurrentBtn;
    [SerializeField]
    private CatWalkBagUI_TabItem[] m_tabItems;
    [SerializeField]
    private PlayMakerFSM m_FSMTab;

    /// <summary>
    /// Starts at the enum's default value, so a CallTabChange with that value only closes the menu.
    /// </summary>
    private BagType m_curTabType;
    private bool m_isEnable;

    public void InitBagTab(BagType tabType)
    {
        CallTabChange(tabType);
    }

    private void OnClickBtn()
    {
        // The flag alternates on each click: "OnClick_2" is sent when the menu opens and "OnClick"
        // when it closes.
        m_isEnable = !m_isEnable;
        if(m_isEnable)
        {
            if(null != m_FSMTab)
            {
                m_FSMTab.SendEvent("OnClick_2");
            }
        }
        else
        {
            if (null != m_FSMTab)
            {
                m_FSMTab.SendEvent("OnClick");
            }
        }
    }

    private void OnClickCloseTabMenu()
    {
        m_isEnable = false;
        if (null != m_FSMTab)
        {
            m_FSMTab.SendEvent("OnClick");
        }
    }

    public void CallTabChange(BagType tabType)
    {
        OnClickCloseTabMenu();

        // Picking the tab that is already current does nothing beyond closing the menu.
        if (m_curTabType != tabType)
        {
            m_curTabType = tabType;
            RefreshBagTab(m_curTabType);

            // While the "my best" data is missing, the page is not changed here; only the request
            // is sent.
            if(m_curTabType == BagType.CatWalkMyBest && !CatWalkEquipData.HasMallBest)
            {
                GameMsg_C2S_TShow_RequestMallBest msg = new GameMsg_C2S_TShow_RequestMallBest();
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_TShow_RequestMallBest);
            }
            else
            {
                m_ItemBagControl.ChangeCatWalkBagPage(m_curTabType);
            }
        }
    }

    private void RefreshBagTab(BagType tabType)
    {
        if(null == m_tabItems)
        {
            Debug.LogError("CatWalkBagUI_Tab InitBagTab, m_arrTxtOtherBtn can not be null.");
            return;
        }

        // The normal bag tab leaves the labels as they are.
        if(BagType.CatWalkNormal == tabType)
        {
            return;
        }

        int nCount = 0;
        // Walks the enum values 1 to 3. The current one labels the main button, and the other two
        // fill m_tabItems[0] and [1] in order. For a current value of 2, value 1 goes to slot 0
        // and value 3 to slot 1, so at least two tab items are needed.
        for (byte index = 1; index < 4; index++)
        {
            BagType enumType = (BagType)index;
            if(enumType == tabType)
            {
                m_txtCurrentBtn.text = SwitchTabName(enumType);
            }
            else
            {
                m_tabItems[nCount].InitTabItem(SwitchTabName(enumType), enumType);
                nCount++;
            }
        }
    }

    private string SwitchTabName(BagType tabType)
    {
        string strName = null;
        switch (tabType)
        {
            case BagType.CatWalkNormal:
                strName = "CatWalkBag_TabBag";
                break;
            case BagType.CatWalkMyBest:
                strName = "CatWalkBag_TabMyBest";
                break;
            case BagType.CatWalkMallBest:
                strName = "CatWalkBag_TabMallBest";
                break;
            default:
                break;
        }

        // Values with no key give an empty string instead of a tips lookup.
        if(string.IsNullOrEmpty(strName))
        {
            return string.Empty;
        }

        return SystemTips.GetTipsContent(strName);
    }

}
