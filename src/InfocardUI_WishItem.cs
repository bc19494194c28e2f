/*
 * Shows one wish entry in a drag-panel list and offers send and wish actions on it.
 * SetWishItemInfo looks up the item, loads its icon asynchronously and marks items whose resources
 * are missing from a New package. LoadIconFinish installs the icon or the default texture, and
 * OnDisable releases the load and clears the item. The button handlers pass m_ItemID to
 * m_EventReciv and hide the button group. Clicking an item without local resources offers a
 * package download.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class InfocardUI_WishItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_ItemName = null;
    [SerializeField]
    private UITexture m_ItemIcon = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private GameObject m_BtnGroup = null;
    //-------------------------------
    [SerializeField]
    private Texture2D m_DefaultTexture = null;
	//资源不存在时
	[SerializeField]
	private GameObject m_NoneRes = null;

    
    public InfocardUI_Control m_EventReciv = null;
    private uint m_ItemID = 0;
    private CItemInfo m_ItemInfo = null;

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strKey)
    {
        Texture icon = IconLoader.GetTexture(strKey);
        if (icon != null)
        {
            m_ItemIcon.mainTexture = icon;
            m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(icon);
        }
        else
        {
            SetToDefaultWishIcon();
            Debug.Log("InfocardUI_WishItem LoadIconFinish,There is no Texture: " + strKey);
        }
        EnableLoadingTexture(false);
    }

    public void SetWishItemInfo(uint itemID)
    {
        bool needDown = true;

        // The reload is skipped only for the same nonzero ID while item data is still set. After
        // OnDisable, the same ID loads again.
        if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
        {
            // An unknown ID leaves the old name, icon and ID in place.
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                m_ItemID = itemID;
                m_ItemName.text = itemInfo.m_strName;
                m_ItemInfo = itemInfo;
                EnableLoadingTexture(true);

                IconLoader.LoadTextureAsync(m_ItemInfo.m_strIcon, LoadIconFinish);

                // needDown is false only for a cloth item that is not marked new in a New package
                // build; m_NoneRes then shows.
                if (CommonValue.s_PackageType == Package_Type.New && !m_ItemInfo.m_bIsNew && m_ItemInfo.IsCloth())
                {
                    needDown = false;
                }
            }
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!needDown);
        }
    }

    void OnDisable()
    {
        if (m_ItemInfo != null)
        {
            SetToDefaultWishIcon();
            // Released with the same callback that was passed to LoadTextureAsync. Nulling
            // m_ItemInfo makes the next call load again.
            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
            m_ItemInfo = null;
        }
    }

    #region ClickEvent
    //送出心愿
    void OnClickSendBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestSendItem(m_ItemID);
        }
        // The buttons are hidden after either request, even if no receiver is set.
        m_BtnGroup.SetActive(false);
    }

    //吧心愿放背包
    void OnClickWishBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestWishItem(m_ItemID);
        }
        m_BtnGroup.SetActive(false);
    }

    void OnClick()
    {
        // In a New package build, an item not marked new opens a yes/no box whose text gets an
        // empty first value and the package size. Choosing yes starts the package download.
        if (null != m_ItemInfo && !m_ItemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk);
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    #endregion

    private void SetToDefaultWishIcon()
    {
        m_ItemIcon.mainTexture = m_DefaultTexture;
        m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }

}
