/*
 * Fills one picker slot from a CItemBase: it loads the item's icon asynchronously, shows the name
 * and effect sign, and shows a tip object in place of the icon when no item is set. Each texture
 * requested with LoadIconFinish is released with that same callback when the slot changes or is
 * destroyed.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Tips;

[Serializable]
public class ClothEffect_LevelUpPickBtn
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

    private CItemBase m_ItemBase = null;
	
	private void EnableLoadingTexture(bool isEnable)
	{
		if (m_LoadingTexture != null)
		{
			m_LoadingTexture.SetActive(isEnable);
		}
	}

	/// <summary>
	/// A missing texture falls back to the default icon; the loading indicator is hidden in both
	/// cases.
	/// </summary>
	private void LoadIconFinish(string strIcon)
	{
		Texture texture = IconLoader.GetTexture(strIcon);
		if (null != texture)
		{
			m_SpriteIcon.mainTexture = texture;
			m_SpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(texture);
		}
        else
        {
            SetToDefaultItem();
            Debug.Log("Atlas: " + strIcon + " not exist");
        }
		EnableLoadingTexture(false);
	}

	/// <summary>
	/// The new icon load starts before the previous item's texture is released. A null item gets
	/// the default texture, and Init then hides the icon and shows the tip.
	/// </summary>
	public void InitIcon(CItemBase itemBase)
	{
		EnableLoadingTexture(false);
        if (null != m_SpriteIcon && null != itemBase)
        {
			EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemBase.ItemInfo.m_strIcon, LoadIconFinish);
        }
        else
        {
            SetToDefaultItem();
        }

        if (null != m_ItemBase)
        {
            IconLoader.ReleaseTexture(m_ItemBase.ItemInfo.m_strIcon, LoadIconFinish);
        }
        m_ItemBase = itemBase;

		Init(m_ItemBase);
		InitEffectLevel(m_ItemBase);
    }

	/// <summary>
	/// Resets to the default icon and releases the texture only when an item was set; the stored
	/// item is cleared either way.
	/// </summary>
	public void DestroyItem()
	{
		if(m_ItemBase != null)
		{
			SetToDefaultItem();
			IconLoader.ReleaseTexture(m_ItemBase.ItemInfo.m_strIcon, LoadIconFinish);
		}
		m_ItemBase = null;
	}

    private void SetToDefaultItem()
    {
        if (null != m_SpriteIcon)
        {
            m_SpriteIcon.mainTexture = m_IconDefaultTexture;
            m_SpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_IconDefaultTexture);
        }
    }

	/// <summary>
	/// The tip and the icon are shown exclusively: the tip only when no item is set. The name is
	/// empty when there is no item.
	/// </summary>
	private void Init(CItemBase itemBase)
	{
		if(m_Tips != null)
		{
			m_Tips.SetActive((itemBase == null));
		}

		if(m_SpriteIcon != null)
		{
			m_SpriteIcon.gameObject.SetActive((itemBase != null));
		}

		if(m_LabelName != null)
		{
			string labelName = string.Empty;
			if(itemBase != null)
			{
				labelName = itemBase.ItemInfo.m_strName;
			}
			m_LabelName.text = labelName;
		}
    }

	private void InitEffectLevel(CItemBase itemBase)
	{
		if(m_EffectSign != null)
		{
			m_EffectSign.Show(itemBase);
		}
    }
}
