/*
 * Hosts the medal window's four pages (getting, equip, library, exchange) and switches between
 * them. Showing the window always opens the getting tab. ChangeTab activates only the chosen
 * page's object, clears the resources of each page it hides, then checks that tab's checkbox and
 * asks the page to fill itself. Hiding the window clears the resources of every page that is
 * assigned. MedalUI_TabItem buttons call ChangeTab, and OnClick_Close hides the window through
 * UIMgr.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class MedalUI_Ctrl : UIWnd
{
    [SerializeField] private MedalUI_GettingMedal m_medalGetting;
    [SerializeField] private MedalUI_MedalEquip m_medalEquip;
    [SerializeField] private MedalUI_Library m_medalLibrary;
    [SerializeField] private MedalUI_Exchange m_medalExchange;
    [SerializeField] private UICheckboxExtern m_tabGetting;
    [SerializeField] private UICheckboxExtern m_tabEquip;
    [SerializeField] private UICheckboxExtern m_tabLibrary;
    [SerializeField] private UICheckboxExtern m_tabExchange;
    [SerializeField] private UICheckboxExtern m_DefaultCheckBox;

    /// <summary>
    /// MAX is not a page. Passed to ChangeTab, it hides and clears all four pages, and because the
    /// switch has no case for it, no tab gets checked.
    /// </summary>
    public enum TabEnum : byte
    {
        Getting = 0,
        Equip,
        Library,
        Exchange,
        MAX,
    }

    public override UIFlag UIID
    {
        get { return UIFlag.ui_medal; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The getting checkbox is checked instantly before ChangeTab sets it gradually again. The
        // base show runs only after the page has been chosen.
        m_tabGetting.CheckedInstantly = true;
        ChangeTab(TabEnum.Getting);

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Every page is cleared regardless of which tab was open, so no icons stay loaded while
        // the window is hidden.
        if (m_medalGetting != null)
        {
            m_medalGetting.ClearAllGettingResources();
        }

        if (m_medalEquip != null)
        {
            m_medalEquip.ClearAllEquipResources();
        }

        if (m_medalLibrary != null)
        {
            m_medalLibrary.ClearAllLibraryResources();
        }

        if (m_medalExchange != null)
        {
            m_medalExchange.ClearAllExchangeResources();
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// The pages are processed in enum order, and the first missing page logs an error and returns.
    /// For example, if m_medalLibrary is null, getting and equip are updated, library and exchange
    /// keep their previous state, and no tab is checked or filled.
    /// </summary>
    public void ChangeTab(TabEnum tabEnum)
    {
        bool isShowGetting = (tabEnum == TabEnum.Getting);
        if (m_medalGetting != null)
        {
            m_medalGetting.gameObject.SetActive(isShowGetting);
            if (!isShowGetting)
            {
                m_medalGetting.ClearAllGettingResources();
            }
        }
        else
        {
            Debug.LogError("Medal_Ctrl ChangeTab,m_medalGetting can not be null.");
            return;
        }
            
        bool isShowEquip = (tabEnum == TabEnum.Equip);
        if (m_medalEquip != null)
        {
            m_medalEquip.gameObject.SetActive(isShowEquip);
            if (!isShowEquip)
            {
                m_medalEquip.ClearAllEquipResources();
            }
        }
        else
        {
            Debug.LogError("Medal_Ctrl ChangeTab,m_medalEquip can not be null.");
            return;
        }

        bool isShowLibrary = (tabEnum == TabEnum.Library);
        if (m_medalLibrary != null)
        {
            m_medalLibrary.gameObject.SetActive(isShowLibrary);
            if (!isShowLibrary)
            {
                m_medalLibrary.ClearAllLibraryResources();
            }
        }
        else
        {
            Debug.LogError("Medal_Ctrl ChangeTab,m_medalLibrary can not be null.");
            return;
        }

        bool isShowExchange = (tabEnum == TabEnum.Exchange);
        if (m_medalExchange != null)
        {
            m_medalExchange.gameObject.SetActive(isShowExchange);
            if (!isShowExchange)
            {
                m_medalExchange.ClearAllExchangeResources();
            }
        }
        else
        {
            Debug.LogError("Medal_Ctrl ChangeTab,m_medalExchange can not be null.");
            return;
        }

        // This is reached only when all four page references are assigned, so the calls below
        // cannot hit a null page.
        switch (tabEnum)
        {
            case TabEnum.Getting:
                {
                    m_tabGetting.CheckedGradually = true;
                    m_medalGetting.ShowMedalGettingPage();
                }
                break;
            case TabEnum.Equip:
                {
                    m_tabEquip.CheckedGradually = true;
                    m_medalEquip.ShowMedalUsingPage();
                }
                break;
            case TabEnum.Library:
                {
                    m_tabLibrary.CheckedGradually = true;
                    // The library tab also checks m_DefaultCheckBox each time it is entered, while
                    // its page is built for MedalKindEnum.AllKind.
                    m_DefaultCheckBox.CheckedGradually = true;
                    m_medalLibrary.ShowMedalLibraryPage();
                }
                break;
            case TabEnum.Exchange:
                {
                    m_tabExchange.CheckedGradually = true;
                    m_medalExchange.ShowMedalExchangePage();
                }
                break;
        }
    }

    public void OnClick_Close()
    {
        UIMgr.HideUI(UIFlag.ui_medal);
    }
}
