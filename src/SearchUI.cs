/*
 * Provides a search panel that forwards name or attribute searches to an IUISearchHandler and then
 * closes itself. SetHandler must come first. It shows only the filter items whose types the
 * handler lists, selects the first of them, resets the attribute choosers, and uses the CatWalk
 * function switch to pick the new or old panel. Filter items call back OnChooseFilterItem, and
 * attribute choosers report through ChooseAttr and UnChooseAttr.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.SystemSetting;
using System.Collections.Generic;
using UnityEngine;

public class SearchUI : MonoBehaviour
{
    #region Unity属性
    [SerializeField]
    private GameObject m_NewSearch;
    [SerializeField]
    private GameObject m_OldSearch;
    [SerializeField]
    private UIInput m_InputText;
    [SerializeField]
    private UIInput m_InputOld;
    [SerializeField]
    private UILabel m_LabelType;
    [SerializeField]
    private PlayMakerFSM m_FsmSubMenu;
    [SerializeField]
    private SearchFilterItem[] m_SearchArray;
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private List<ItemSearch_AttrChooseCtrl> m_ListAttrChooseCtrl = new List<ItemSearch_AttrChooseCtrl>();
    #endregion

    #region 参数
    private IUISearchHandler m_UISearchHandler = null;
    private EItemSearchFilter m_nChooseFilter;              // 选中的过滤
    /// <summary>
    /// Zero means no attribute is chosen, and OnClickSearchAttribute refuses to search in that
    /// case.
    /// </summary>
    private byte m_nChooseAttrID = 0;                       // 选中的属性ID
    #endregion

    /// <summary>
    /// Filter items made visible by InitSearch, in array order; the first one becomes the initial
    /// selection.
    /// </summary>
    private List<SearchFilterItem> m_ListShowItem = new List<SearchFilterItem>();

    /// <summary>
    /// 设置处理器，初始化显示
    /// </summary>
    /// <param name="handler"></param>
    public void SetHandler(IUISearchHandler handler)
    {
        m_UISearchHandler = handler;
        InitSearch(handler);

        //是否开启专属模型功能，新搜索界面
        bool bopen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatWalk);
        // Exactly one of the two panels is active: the new one when CatWalk is on, the old one
        // otherwise.
        m_NewSearch.SetActive(bopen);
        m_OldSearch.SetActive(!bopen);
    }

    /// <summary>
    /// 选中属性
    /// </summary>
    /// <param name="chooseAttrID"></param>
    public void ChooseAttr(byte chooseAttrID)
    {
        m_nChooseAttrID = chooseAttrID;
    }

    /// <summary>
    /// 取消选中属性
    /// </summary>
    /// <param name="attrID"></param>
    public void UnChooseAttr(byte attrID)
    {
        // Only the first chooser that contains the ID is cleared; the loop stops there and skips
        // null entries.
        for (int nIndex = 0; nIndex < m_ListAttrChooseCtrl.Count; nIndex++)
        {
            ItemSearch_AttrChooseCtrl attrChooseCtrl = m_ListAttrChooseCtrl[nIndex];
            if(attrChooseCtrl != null)
            {
                if (attrChooseCtrl.CheckContainsAttrID(attrID))
                {
                    attrChooseCtrl.UnChooseAttr();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 当选中菜单子项的回调
    /// </summary>
    /// <param name="item"></param>
    public void OnChooseFilterItem(SearchFilterItem item)
    {
        // Sends OnClick to the submenu state machine before the chosen type and label are copied.
        m_FsmSubMenu.SendEvent("OnClick");
        UpdateChoose(item);
    }

    #region Unity响应

    #region New界面
    /// <summary>
    /// 更新选中项信息
    /// </summary>
    /// <param name="item"></param>
    private void UpdateChoose(SearchFilterItem item)
    {
        m_nChooseFilter = item.FilterType;
        m_LabelType.text = item.FilterContent;
    }
    #endregion

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击搜索角色名，新搜索
    /// </summary>
    private void OnClickSearchName()
    {
        // Empty input does nothing; a successful search hands over the text and closes the panel.
        if (m_UISearchHandler != null && string.IsNullOrEmpty(m_InputText.text) == false)
        {
            m_UISearchHandler.OnSearchName(m_InputText.text);
            OnClickCloseBtn();
        }
    }

    /// <summary>
    /// 点击搜索，旧搜索
    /// </summary>
    private void OnClickSearchNameOld()
    {
        if (m_UISearchHandler != null && string.IsNullOrEmpty(m_InputOld.text) == false)
        {
            m_UISearchHandler.OnSearchName(m_InputOld.text);
            OnClickCloseBtn();
        }
    }

    /// <summary>
    /// 点击搜索装备
    /// </summary>
    private void OnClickSearchAttribute()
    {
        // Searches with the current filter and the chosen attribute, e.g. the first visible filter
        // and attribute 3, then closes.
        if(m_UISearchHandler != null && m_nChooseAttrID != 0)
        {
            m_UISearchHandler.OnSearchAttribute(m_nChooseFilter, m_nChooseAttrID);
            OnClickCloseBtn();
        }
    }
    #endregion

    #region Unity周期
    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    #endregion

    #region 辅助
    private void InitSearch(IUISearchHandler handler)
    {
        List<EItemSearchFilter> listFilter = handler.GetFilterList();
        SearchFilterItem curFilterItem = null;
        for (int nIndex = 0; nIndex < m_SearchArray.Length; ++nIndex)
        {
            curFilterItem = m_SearchArray[nIndex];
            if (curFilterItem != null)
            {
                // Items whose type is not in the handler's list are hidden, so the grid
                // repositions only the items that are shown.
                if (listFilter.Contains(curFilterItem.FilterType))
                {
                    curFilterItem.Init(this);
                    curFilterItem.gameObject.SetActive(true);
                    m_ListShowItem.Add(m_SearchArray[nIndex]);
                }
                else
                {
                    curFilterItem.gameObject.SetActive(false);
                }
            }
        }
        m_Grid.Reposition();

        // 更新显示位置信息
        UpdateChoose(m_ListShowItem[0]);

        //初始化数据
        for (int nIndex = 0; nIndex < m_ListAttrChooseCtrl.Count; nIndex++)
        {
            ItemSearch_AttrChooseCtrl attrChooseCtrl = m_ListAttrChooseCtrl[nIndex];
            if (attrChooseCtrl != null)
            {
                attrChooseCtrl.InitAttrChooseInfo();
            }
        }
    }
    #endregion
}
