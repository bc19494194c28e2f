/*
 * Serializable helper, not a component, that draws the button for a chosen item. InitIcon starts
 * loading the new item's icon, releases the previous item's icon request, and then updates the
 * name, the tips object and the effect sign. A null item gets the default icon, an empty name and
 * the visible tips object. DestroyItem restores the default icon and releases the current request.
 */
using System;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using PrideLor.Client.Logic.Cloth;

[Serializable]
public class ClothEffect_PickBtn
{
    [SerializeField]
    private UITexture m_SpriteIcon;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_IconDefaultTexture;

    [SerializeField]
    private UILabel m_LabelName;

    [SerializeField]
    private GameObject m_Tips;

    [SerializeField]
    private UIClothEffectSign m_EffectSign;

    private CItemInfo m_ItemInfo;
    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);	
        }
    }

    /// <summary>
    /// Icon callback. A missing texture falls back to the default icon and is logged. The loading
    /// indicator is hidden either way.
    /// </summary>
    private void LoadIconFinish(string strName)
    {
        Texture iconTexture = IconLoader.GetTexture(strName);
        if (iconTexture != null)
        {
            m_SpriteIcon.mainTexture = iconTexture;
        }
        else
        {
            SetToDefaultItem();
            Debug.Log("ClothEffect_PickBtn Atlas: " + strName + " not exist");
        }
        EnableLoadingTexture(false);
    }
    public void InitIcon(CItemInfo itemInfo)
    {
        // The indicator is turned off first and on again only when a load actually starts.
        EnableLoadingTexture(false);
        if (null != m_SpriteIcon && itemInfo != null)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
        }
        else
        {
            SetToDefaultItem();
        }

        // The old request is released after the new one starts, using the LoadIconFinish delegate
        // it was registered with.
        if (m_ItemInfo != null)
        {
            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
        }

        m_ItemInfo = itemInfo;

        Init(m_ItemInfo);
        InitEffectLevel(m_ItemInfo);
    }

    public void DestroyItem()
    {
        if (m_ItemInfo != null)
        {
            SetToDefaultItem();
            IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
        }

        m_ItemInfo = null;
    }

    private void SetToDefaultItem()
    {
        if (m_SpriteIcon != null)
        {
            m_SpriteIcon.mainTexture = m_IconDefaultTexture;
            m_SpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_IconDefaultTexture);
        }
    }

    private void Init(CItemInfo itemInfo)
    {
        if (m_Tips != null)
        {
            // The tips object shows only when there is no item, and the icon widget only when
            // there is one.
            m_Tips.SetActive(itemInfo == null);
        }

        if (m_SpriteIcon != null)
        {
            m_SpriteIcon.gameObject.SetActive(itemInfo != null);
        }
        if (m_LabelName != null)
        {
            string itemName = string.Empty;
            if (itemInfo != null)
            {
                itemName = itemInfo.m_strName;
            }

            m_LabelName.text = itemName;
        }
    }

    private void InitEffectLevel(CItemInfo itemInfo)
    {
        if (m_EffectSign != null)
        {
            // The sign gets the item even when it is null, so it can clear itself.
            m_EffectSign.Show(itemInfo);
        }
    }
}
