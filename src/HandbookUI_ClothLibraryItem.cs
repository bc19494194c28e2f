/*
 * Shows one cloth-library entry in a page cell. InitItem looks up the item data for a handbook
 * entry, sets the name, starts an asynchronous icon load and shows the effect sign. LoadIconFinish
 * applies the loaded texture, or the default texture if none came back, and then hides the loading
 * indicator. DestroyItem hides the sign, restores the default icon and releases the icon load; it
 * also runs from OnDestroy. Click and drag events are forwarded to the library handler set through
 * SetHandbook_LibraryHandler.
 */
using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Handbook;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Handbook;

//服装库中的每一个范例
public class HandbookUI_ClothLibraryItem : DragpanelItem
{
    [SerializeField]
    private UILabel                 mLabelName;
    [SerializeField]
    private GameObject              m_LoadingTexture;
    [SerializeField]
    private UITexture               mSpriteIcon;
    [SerializeField]
    private Texture2D               mDefaultTexture;

    [SerializeField]
    private UIClothEffectSign       m_EffectSign;           //服装特效标记组件

    private IHandbookUI_LibraryHandler mLibraryHandler = null;
    private CHandbookInfo	    mHandbookInfo   = null;

    private string                  mIcon           = null;

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback for IconLoader: the texture is read back by strKey, and the sprite's scale is taken
    /// from that texture through CommonFunc.GetTextureScale, so the scale follows each icon.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture icon = IconLoader.GetTexture(strKey);

        if (icon != null)
        {
            mSpriteIcon.mainTexture = icon;
            mSpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(icon);
        }
        else
        {
            SetToDefaultItem();
            Debug.Log("HandbookUI_ClothLibraryItem LoadIconFinish, there is no Icon : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    //设置每个格子的函数
    public void InitItem(CHandbookInfo info)
    {
        if (info == null)
        {
            Debug.Log("Init Cloth Livrary Item Error: info is null");
            return;
        }

        // Stored before the item lookup, so a click still reports this entry even if no item data
        // is found; in that case the name label keeps its previous text.
        mHandbookInfo = info;

        // 根据商品的ItemCode，拿到商品图片图片名字
        CItemInfo itemInfo = ItemDataMgr.GetByID(info.mItemType);

        if (itemInfo != null)
        {
            mIcon = itemInfo.m_strIcon;
            mLabelName.text = itemInfo.m_strName;
            
            // 加载物品图片
            if (mSpriteIcon != null)
            {
                EnableLoadingTexture(true);
                // The same callback is later handed to ReleaseTexture together with mIcon in
                // DestroyItem.
                IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
            }

            RefreshClothEffect(itemInfo);
        }
    }

    public void SetHandbook_LibraryHandler(IHandbookUI_LibraryHandler ctrl)
    {
        mLibraryHandler = ctrl;
        // Sets the inherited m_HasInit flag together with the handler; the page cell only calls
        // this method for items whose HasInit() is false.
        m_HasInit = true;
    }

    public void DestroyItem()
    {
        // Guarded on mHandbookInfo, so calling this twice, or on an item never filled, does
        // nothing; OnDestroy relies on that after OnCellHide or InitUnitGoods has already cleared
        // the item.
        if (mHandbookInfo != null)
        {
            if (m_EffectSign != null)
            {
                m_EffectSign.Hide();
            }

            SetToDefaultItem();

            IconLoader.ReleaseTexture(mIcon, LoadIconFinish);
            mHandbookInfo = null;
            mIcon = null;
        }
    }

    public void RefreshItem()
    {
    }

    void SetToDefaultItem()
    {
        mSpriteIcon.mainTexture = mDefaultTexture;
        mSpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(mDefaultTexture);
    }

    void OnDestroy()
    {
        DestroyItem();
    }

    //////////////////////////////////////////
    // events
    private void OnClickEvent()
    {
        if (mLibraryHandler != null)
        {
            // After DestroyItem mHandbookInfo is null, and the handler then receives null.
            mLibraryHandler.OnClickItem(mHandbookInfo);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (mLibraryHandler != null)
        {
            mLibraryHandler.OnDragItem();
        }
    }

    private void RefreshClothEffect(CItemInfo itemInfo)
    {
        if (m_EffectSign != null)
        {
            m_EffectSign.Show(itemInfo);
        }
    }
}
