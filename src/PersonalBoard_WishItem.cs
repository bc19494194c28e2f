/*
 * Shows one wished item inside a wish page. SetWishItemInfo looks up the item's static data, shows
 * its name and starts an async icon load. Its callback, LoadIconFinish, fills the texture or falls
 * back to a default one. A click either shows a buy button through a PlayMaker FSM or, when the
 * item lacks local resources, asks to download the resource package. Buy and delete requests go to
 * the owning wish control. When the cache hides the item, ClesrWishItem releases the icon and
 * resets the cached id, so the next SetWishItemInfo reloads everything.
 */
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;

public class PersonalBoard_WishItem : DragpanelItem
{
    [SerializeField] private UILabel m_LabelItemName = null;
    [SerializeField] private UITexture m_SpriteIcon = null;
    [SerializeField] private GameObject m_LoadingTexture = null;
    [SerializeField] private Texture2D m_DefaultTexture = null;
    [SerializeField] private PlayMakerFSM m_FsmWishItem = null;
    [SerializeField] private GameObject m_GoNoneRes = null;

    private PersonalBoard_WishControl m_WishControl = null;
    /// <summary>
    /// Zero means no item is loaded; SetWishItemInfo compares against this to decide whether to
    /// reload.
    /// </summary>
    private uint m_nItemID = 0;
    private string m_strAtlasName = string.Empty;
    private CItemInfo m_ItemInfo = null;
    /// <summary>
    /// False shows m_GoNoneRes and makes a click offer a package download instead of the buy
    /// button.
    /// </summary>
    private bool m_bHasRes = false;

    /// <summary>
    /// Called when the item cache recycles this item; clearing here releases the icon so a reused
    /// item does not keep the previous texture.
    /// </summary>
    public override void OnHideItem()
    {
        ClesrWishItem();
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback given to IconLoader.LoadTextureAsync, with strKey being the icon name it was
    /// requested with; the loading indicator is turned off on both the found and missing paths.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture mainTexture = IconLoader.GetTexture(strKey);

        if (mainTexture != null)
        {
            m_SpriteIcon.mainTexture = mainTexture;
            m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(mainTexture);
        }
        else
        {
            SetToDefaultWishIcon();
            Debug.Log("PersonalBoard_WishItem LoadIconFinish, There is no texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    public void SetWishItemInfo(uint itemID, PersonalBoard_WishControl control)
    {
        m_WishControl = control;
        m_bHasRes = true;
        // Reload only when nothing is cached or the id differs; a repeated call with the same id
        // keeps the current name and icon and starts no second async load. If the lookup returns
        // null, whatever was shown before stays.
        if (m_ItemInfo == null || m_nItemID == 0 || m_nItemID != itemID)
        {
            CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(itemID);
            if (itemInfo != null)
            {
                m_LabelItemName.text = itemInfo.m_strName;
                m_strAtlasName = itemInfo.m_strIcon;

                EnableLoadingTexture(true);
                IconLoader.LoadTextureAsync(m_strAtlasName, LoadIconFinish);

                // Id and info are stored after the load starts, so a later call with the same id
                // takes the no-reload path.
                m_nItemID = itemID;
                m_ItemInfo = itemInfo;
                // With the New package type, cloth items not flagged m_bIsNew count as lacking
                // resources.
                if ((CommonValue.s_PackageType == Package_Type.New) && (!m_ItemInfo.m_bIsNew) && m_ItemInfo.IsCloth())
                {
                    m_bHasRes = false;
                }
            }
        }
        if (m_GoNoneRes != null)
        {
            m_GoNoneRes.SetActive(!m_bHasRes);
        }
    }

    private void ClesrWishItem()
    {
        // Resetting the id to 0 forces the next SetWishItemInfo to reload even for the same item.
        m_nItemID = 0;
        m_bHasRes = false;
        if (m_ItemInfo != null)
        {
            SetToDefaultWishIcon();
            // Release uses the same key and callback as the load; the atlas name is cleared only
            // afterwards because the release needs it.
            IconLoader.ReleaseTexture(m_strAtlasName, LoadIconFinish);
            m_ItemInfo = null;
        }
        m_strAtlasName = string.Empty;
    }

    private void OnClickItem()
    {
        if (m_bHasRes)
        {
            m_FsmWishItem.SendEvent("ShowBuyBtn");
        }
        else
        {
            // The yes button runs DoDownLoadPackage; no passes a null callback, so nothing
            // happens.
            string strContent = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize });
            TipsBoxMgr.ShowYesNoTipsBox(strContent, DoDownLoadPackage, null);
        }
    }

    private void DoDownLoadPackage()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    private void OnClickBuyBtn()
    {
        if (m_WishControl != null)
        {
            // The buy button is hidden through the FSM even when no control is attached.
            m_WishControl.RequestBuyItem(m_nItemID);
        }
        m_FsmWishItem.SendEvent("HideBuyBtn");
    }

    private void OnClickDeleteBtn()
    {
        string strContent = SystemTips.GetTipsContent("MyWish_ConfirmDelete");
        // Deletion is requested only after the user confirms the tip box.
        TipsBoxMgr.ShowYesNoTipsBox(strContent, DoDeleteWishItem, null);
    }

    private void DoDeleteWishItem()
    {
        if (m_WishControl != null)
        {
            m_WishControl.RequestDeleteItem(m_nItemID);
        }
    }

    /// <summary>
    /// Used both when a loaded icon is missing and when the item is cleared.
    /// </summary>
    private void SetToDefaultWishIcon()
    { 
        m_SpriteIcon.mainTexture = m_DefaultTexture;
        m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }


}
