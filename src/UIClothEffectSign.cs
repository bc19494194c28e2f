/*
 * Decides whether an item gets an effect badge, and which background, seal icon and level sprite
 * that badge shows. Both Show overloads first reset state through Init, then fill mShow,
 * mCanReplace, mEffectLevel and mSealTextureName from static effect data. _ShowUI then applies
 * those values. The seal icon loads asynchronously and is released by Hide or by the next Show.
 * Replaceable items are cloth not flagged as old-effect cloth; any other item shows a badge only
 * when its info reports an expandable effect seal.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;

/// <summary>
/// 服饰特效标记
/// </summary>
public class UIClothEffectSign : MonoBehaviour {

    [SerializeField]
    private GameObject m_EffectRoot;

    [SerializeField]
    private GameObject m_bgAll;
    [SerializeField]
    private GameObject m_bgCloth;
    [SerializeField]
    private GameObject m_bgSeal;
    [SerializeField]
    private UITexture m_IconSeal;
    [SerializeField]
    private UISprite m_SpriteEffectLevel;

    [SerializeField]
    private Texture2D m_IconDefaultTexture;

    /// <summary>
    /// Zero means no level: it hides the level sprite and picks the cloth background instead of the
    /// combined one.
    /// </summary>
    private ushort mEffectLevel = 0;
    private bool mShow = false;

    private bool mCanReplace = false;
    /// <summary>
    /// Name of the icon requested from IconLoader; a non-null value has to be released through
    /// ReleaseIcon before the field is reused.
    /// </summary>
    private string mSealTextureName = null;

    /// <summary>
    /// For a replaceable item, mShow is set before any lookup, so the badge appears even without
    /// effect data. The icon and level come only from a CEquipItem's m_EffectId, so any other item
    /// type shows the cloth background alone.
    /// </summary>
    public void Show(CItemBase itemBase)
    {
        Init();

        if (itemBase != null && itemBase.ItemInfo != null)
        {
            mCanReplace = CanReplace(itemBase.ItemInfo);
            if (mCanReplace)
            {
                mShow = true;
                if (itemBase is CEquipItem)
                {
                    CEquipItem equipItem = itemBase as CEquipItem;
                    ClothEffectInfo infoEffect = GetClothEffectInfo(equipItem.m_EffectId);
                    if (infoEffect != null)
                    {
                        mSealTextureName = GetIconRes(infoEffect.m_RelatedItemId);
                        mEffectLevel = infoEffect.m_Level;
                    }                      
                }
            }
            else
            {
                if (itemBase.ItemInfo.IsEffectSealExpandable())
                {
                    mShow = true;
                    mEffectLevel = GetEffectLevelBySealItemType(itemBase.ItemInfo.m_nType);               
                }             
            }
        }

        _ShowUI();
    }

    /// <summary>
    /// Unlike the item overload, a replaceable item shows only when m_nClothEffect has effect data
    /// or m_ClothColor is between 1 and 7. In the colour case the level stays 0 and no icon loads,
    /// so the badge shows the cloth background only.
    /// </summary>
    public void Show(CItemInfo itemInfo)
    {
        Init();

        if (itemInfo != null)
        {
            mCanReplace = CanReplace(itemInfo);
            if (mCanReplace)
            {
                ClothEffectInfo infoEffect = GetClothEffectInfo(itemInfo.m_nClothEffect);
                if (infoEffect != null)
                {
                    mShow = true;
                    mSealTextureName = GetIconRes(infoEffect.m_RelatedItemId);
                    mEffectLevel = infoEffect.m_Level;
                }
                else if(itemInfo.m_ClothColor >0 && itemInfo.m_ClothColor <= 7)
                {
                    mShow = true;
                }
            }
            else
            {
                if (itemInfo.IsEffectSealExpandable())
                {
                    mShow = true;
                    mEffectLevel = GetEffectLevelBySealItemType(itemInfo.m_nType);
                }
            }
        }

        _ShowUI();
    }

    public void Hide()
    {
        ReleaseIcon();
    }

    /// <summary>
    /// Returns null for an unknown id, which keeps the seal icon hidden in _ShowUI.
    /// </summary>
    private string GetIconRes(uint itemId)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemId);
        if (itemInfo != null)
        {
            return itemInfo.m_strIcon;
        }
        return null;
    }

    private void ReleaseIcon()
    {
        if (m_IconSeal != null)
        {
            // Puts the default texture back before the release call, so the widget no longer shows
            // the loaded one.
            m_IconSeal.mainTexture = m_IconDefaultTexture;

            if (mSealTextureName != null)
            {
                // Uses the same callback that _ShowUI passes to LoadTextureAsync, pairing this
                // release with that load.
                IconLoader.ReleaseTexture(mSealTextureName, OnLoadIconEnd);
            }
        }
        mSealTextureName = null;
    }

    private void Init()
    {
        ReleaseIcon();

        mShow = false;
        mEffectLevel = 0;
        mCanReplace = false;
        mSealTextureName = null;
    }

    /// <summary>
    /// When mShow is false only the root is toggled off; the children keep their previous states
    /// and are hidden along with it.
    /// </summary>
    private void _ShowUI()
    {
        if (m_EffectRoot != null)
        {
            m_EffectRoot.SetActive(mShow);
        }

        if (mShow == true)
        {
            // The three backgrounds are exclusive: showAllBg is replaceable with a level, showClothBg
            // replaceable at level 0, showSealBg any non-replaceable item.
            bool hasLevel = !(mEffectLevel == 0);

            bool showAllBg = mCanReplace == true && hasLevel == true;
            bool showClothBg = mCanReplace == true && hasLevel == false;
            bool showSealBg = mCanReplace == false;

            if (m_bgAll != null)
            {
                m_bgAll.SetActive(showAllBg);
            }

            if (m_bgCloth != null)
            {
                m_bgCloth.SetActive(showClothBg);
            }

            if (m_bgSeal != null)
            {
                m_bgSeal.SetActive(showSealBg);
            }

            if(m_IconSeal != null)
            {
                m_IconSeal.gameObject.SetActive(mSealTextureName != null);
                if (mSealTextureName != null)
                {
                    IconLoader.LoadTextureAsync(mSealTextureName, OnLoadIconEnd);
                }
            }

            if (m_SpriteEffectLevel != null)
            {
                m_SpriteEffectLevel.gameObject.SetActive(hasLevel);
                if(hasLevel == true)
                {
                    // The sprite name is built from the level, so level 3 gives fys_3. The scale
                    // then comes from that sprite's entry in the atlas.
                    string strSpriteName2 = "fys_" + mEffectLevel;
                    m_SpriteEffectLevel.spriteName = strSpriteName2;

                    m_SpriteEffectLevel.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, strSpriteName2);
                }
            }
        }
    }

    /// <summary>
    /// Reads the loaded texture by name; a null result leaves the default icon in place.
    /// </summary>
    private void OnLoadIconEnd(string textureName)
    {
        if (m_IconSeal != null)
        {
            Texture iconTexture = IconLoader.GetTexture(textureName);
            if (iconTexture != null)
            {
                m_IconSeal.mainTexture = iconTexture;
            }
        }
    }

    /// <summary>
    /// Returns 0 when the seal type has no entry, which hides the level sprite.
    /// </summary>
    private ushort GetEffectLevelBySealItemType(uint sealItemType)
    {
        ClothEffectSealInfo sealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(sealItemType);
        if (sealInfo != null)
        {
            return sealInfo.Level;
        }
        return 0;
    }

    private ClothEffectInfo GetClothEffectInfo(uint effectID)
    {
        return EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(effectID);
    }

    /// <summary>
    /// A null info counts as not replaceable.
    /// </summary>
    private bool CanReplace(CItemInfo itemInfo)
    {
        bool b = false;
        if (itemInfo != null)
        {
            if (itemInfo.IsCloth() == true && itemInfo.m_bIsOldEffectCloth == false)
            {
                b = true;
            }
        }
        return b;
    }
}
