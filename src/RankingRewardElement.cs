/*
 * Shows one reward as an icon plus an "x<count>" label. LoadIcon takes the item from the first
 * nonzero source, checking bindMB, then menoy, then itemElem. It starts an async texture load
 * whose callback puts in the icon or the default texture, and it toggles an effect-level sprite
 * from the item's cloth effect seal data. ReleaseRewardElem releases that load and restores the
 * default texture before the element is reused.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;

public class RankingRewardElement : MonoBehaviour
{
    [SerializeField]
    UITexture m_ElementSprite;
    [SerializeField]
    UILabel m_ElementCount;
    [SerializeField]
    Texture2D m_DefaultTexture;
    [SerializeField]
    UISprite m_SpriteEffectLevel;

    /// <summary>
    /// Icon key of the last load started, kept so ReleaseRewardElem can release the same texture
    /// and callback; empty when nothing is loaded.
    /// </summary>
    string m_TextureNmae = string.Empty;

    public void LoadIcon(int bindMB, int menoy, RewardItemElem itemElem)
    {
        CItemInfo itemInfo = null;
        int nCount = 0;
        // Priority example: with bindMB 50 and menoy 200 together, only the MBCoin item is shown,
        // with count 50. If all three sources are empty, itemInfo stays null and the label shows
        // "x0".
        if (bindMB != 0)
        {
            itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByNumType(ItemNumerical_Type.MBCoin);
            nCount = bindMB;
        }
        else if (menoy != 0)
        {
            itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByNumType(ItemNumerical_Type.Money);
            nCount = menoy;
        }
        else if(itemElem != null)
        {
            itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(itemElem.m_nItemID);
            nCount = itemElem.m_nCount;
        }

        if (itemInfo != null)
        {
            m_TextureNmae = itemInfo.m_strIcon;
            // The icon changes only when LoadIconFinish runs; until then the previous texture
            // stays on the element.
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            RefreshClothEffect(itemInfo);
        }
        else
        {
            Debug.LogError("itemInfo is null used in RankingRewardElement!");
        }

        SetCount(nCount);
    }

    public void ReleaseRewardElem()
    {
        IconLoader.ReleaseTexture(m_TextureNmae, LoadIconFinish);
        m_TextureNmae = string.Empty;

        SetIcon(m_DefaultTexture);
    }

    void LoadIconFinish(string strKey)
    {
        Texture texIcon = IconLoader.GetTexture(strKey);
        if (texIcon != null)
        {
            SetIcon(texIcon);
        }
        else
        {
            SetIcon(m_DefaultTexture);
        }
    }
    void SetIcon(Texture tex)
    {
        m_ElementSprite.mainTexture = tex;
        // The transform scale is recomputed for each texture, including the default one.
        m_ElementSprite.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
    }
    void SetCount(int count)
    {
        m_ElementCount.text = "x" + count.ToString();
    }

    /// <summary>
    /// The level sprite is shown only for items whose effect seal is expandable and whose seal info
    /// has a nonzero Level. For example, level 2 selects sprite "fys_2" with its atlas-based scale.
    /// </summary>
    void RefreshClothEffect(CItemInfo itemInfo)
    {
        ushort usLevel = 0;

        if (itemInfo != null && itemInfo.IsEffectSealExpandable())
        {
            ClothEffectSealInfo sealInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
            if (sealInfo != null)
            {
                usLevel = sealInfo.Level;
            }
        }

        if (m_SpriteEffectLevel != null)
        {
            m_SpriteEffectLevel.gameObject.SetActive(usLevel != 0);
        }

        if (usLevel != 0)
        {
            if (m_SpriteEffectLevel != null)
            {
                string spName = "fys_" + usLevel;
                m_SpriteEffectLevel.spriteName = spName;
                m_SpriteEffectLevel.cachedTransform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spName);
            }
        }
    }
}
