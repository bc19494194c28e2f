/*
 * Shows one equipment entry in a drag-panel list: its name, an asynchronously loaded icon and a
 * marker for resources that are not in the installed package. SetEquiptItemInfo looks up the item
 * and starts the icon load. LoadIconFinish installs the texture or the default one, and OnDisable
 * releases the load and forgets the item. Clicks send a buy request to m_EventReciv or offer a
 * package download.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class InfocardUI_EquiptItem : DragpanelItem
{
    //----------init data-------------------
    [SerializeField]
    private UILabel m_ItemName = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UITexture m_ItemIcon = null;
    [SerializeField]
    private GameObject m_BuyBtn = null;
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

    /// <summary>
    /// IconLoader calls this when the load ends. A missing texture falls back to m_DefaultTexture,
    /// and the loading marker is hidden in both cases.
    /// </summary>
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
            SetToDefaultEquipIcon();
            Debug.Log("InfocardUI_EquiptItem LoadIconFinish, Icon: " + strKey + " not exist");
        }
        EnableLoadingTexture(false);
    }


    public void SetEquiptItemInfo(uint itemID)
    {
        bool needDown = true;

        // Skips the lookup and reload when the same item is already shown. After OnDisable clears
        // m_ItemInfo, even the same ID loads again.
        if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                m_ItemID = itemID;
                m_ItemName.text = itemInfo.m_strName;
                m_ItemInfo = itemInfo;
                EnableLoadingTexture(true);
                IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

                // In a New package build, a cloth item that is not marked new sets needDown to
                // false, so m_NoneRes is shown. needDown changes only in this branch.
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
            SetToDefaultEquipIcon();
            // Releases with the same icon key and the same callback that were passed to
            // LoadTextureAsync.
            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
            m_ItemInfo = null;
        }
    }

    void OnClickBuyBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestBuyItem(m_ItemID);
        }
        // The buy button is hidden after the click, whether or not a receiver is set.
        m_BuyBtn.SetActive(false);
    }

    void OnClick()
    {
        // Uses the m_NoneRes condition without the cloth check. It opens a yes/no box whose text
        // gets an empty first value and the package size; choosing yes starts the package
        // download.
        if (null != m_ItemInfo && !m_ItemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }), OnDownPackageCallBk);
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    private void SetToDefaultEquipIcon()
    {
        m_ItemIcon.mainTexture = m_DefaultTexture;
        m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }
}
