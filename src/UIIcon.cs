/*
 * Shows an item's icon on a UITexture. The default texture stays visible, with an optional loading
 * indicator, while IconLoader loads the texture named by the item's m_strIcon asynchronously. The
 * loaded texture replaces the default in the callback. LoadIcon first releases the previous item's
 * request, so only one texture request is held at a time.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using UnityEngine;

[System.Serializable]
public class UIIcon
{
    [SerializeField]
    private UITexture m_Icon = null;
    [SerializeField]
    private Texture2D m_DefaultTex = null;
    [SerializeField]
    private GameObject m_LoadingTexture = null;

    private CItemInfo mItemInfo = null;

    public UITexture Icon
    {
        get { return m_Icon; }
    }

    public void LoadIcon(CItemInfo itemInfo)
    {
        RelaseIcon();

        mItemInfo = itemInfo;
        if (itemInfo != null)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(mItemInfo.m_strIcon, LoadIconFinish);
        }
    }

    public void RelaseIcon()
    {
        SetToDefaultItem();
        if (mItemInfo != null)
        {
            // Passes the same callback used in LoadTextureAsync, so the release matches the
            // earlier request.
            IconLoader.ReleaseTexture(mItemInfo.m_strIcon, LoadIconFinish);
        }
        mItemInfo = null;
    }
    private void SetToDefaultItem()
    {
        m_Icon.mainTexture = m_DefaultTex;
        m_Icon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTex);
    }
    private void EnableLoadingTexture(bool isEnable)
    {
        if (m_LoadingTexture != null)
        {
            m_LoadingTexture.SetActive(isEnable);
        }
    }
    /// <summary>
    /// If the loader has no texture for the key, the default stays and only the loading indicator
    /// is hidden.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture iconTexture = IconLoader.GetTexture(strKey);
        if (iconTexture != null)
        {
            m_Icon.mainTexture = iconTexture;
            m_Icon.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTexture);
        }

        EnableLoadingTexture(false);
    }
}
