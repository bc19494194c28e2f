/*
 * Shows details of a bag item that carries a cloth effect: its description, the name of the
 * effect's related item, and two asynchronously loaded icons. Show sets the text, then LoadIcon
 * finds the effect by the item's effect ID and starts loads for the item icon and the related
 * item's icon, each behind a loading placeholder until its callback sets the texture. Hide
 * restores the default texture and releases each requested texture with the callback used to load
 * it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Item;
using UnityEngine;

public class ClothEffect_ItemBagDetailCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelDesc;
    [SerializeField]
    private UILabel m_LabelEffectName;
    [SerializeField]
    private UITexture m_SpriteIcon;
    [SerializeField]
    private UITexture m_SpriteSealIcon;
    [SerializeField]
    private GameObject m_ItemLoadingTexture;
    [SerializeField]
    private GameObject m_SealLoadingTexture;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private Texture2D m_DefaultSprite;
    /// <summary>
    /// Names of requested textures; a non-null name means Hide still owes a release.
    /// </summary>
    private string m_ItemIcon;
    private string m_SealIcon;

    public void Show(CEquipItem equipItem)
    {
        this.gameObject.SetActive(true);

        m_LabelDesc.text = equipItem.m_ItemInfo.m_strIntro;
        m_DragPanel.ResetPosition();
        LoadIcon(equipItem);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        // Both slots fall back to the default texture before the loaded ones are released.
        m_SpriteIcon.mainTexture = m_DefaultSprite;
        m_SpriteSealIcon.mainTexture = m_DefaultSprite;

        if (m_ItemIcon != null)
        {
            IconLoader.ReleaseTexture(m_ItemIcon,LoadItemIconFinish);
        }
        if (m_SealIcon != null)
        {
            IconLoader.ReleaseTexture(m_SealIcon, LoadSealIconFinish);
        }
        // Clearing the names makes a second Hide release nothing.
        m_ItemIcon = null;
        m_SealIcon = null;
    }

    /// <summary>
    /// Shows either the icon or its placeholder, never both.
    /// </summary>
    private void EnableItemLoadingTexture(bool isEnable)
    {
        m_SpriteIcon.gameObject.SetActive(!isEnable);
        m_ItemLoadingTexture.gameObject.SetActive(isEnable);
    }
    private void EnableSealLoadingTexture(bool isEnable)
    {
        m_SpriteSealIcon.gameObject.SetActive(!isEnable);
        m_SealLoadingTexture.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// On a missing texture it logs an error, and the icon keeps whatever texture it had; the
    /// placeholder is hidden either way.
    /// </summary>
    private void LoadItemIconFinish(string strIcon)
    {
        Texture icon = IconLoader.GetTexture(strIcon);
        if (icon != null)
        {
            m_SpriteIcon.mainTexture = icon;
            Vector3 textureScale = CommonFunc.GetTextureScale(icon);
            this.m_SpriteIcon.cachedTransform.localScale = textureScale;
        }
        else
        {
            Debug.LogError("ClothEffect_ItemBagDetailCtrl LoadItemIconFinish, there is no icon: " + strIcon);
        }
        EnableItemLoadingTexture(false);
    }
    private void LoadSealIconFinish(string strIcon)
    {
        Texture icon = IconLoader.GetTexture(strIcon);
        if (icon != null)
        {
            m_SpriteSealIcon.mainTexture = icon;
            Vector3 textureScale = CommonFunc.GetTextureScale(icon);
            this.m_SpriteSealIcon.cachedTransform.localScale = textureScale;
        }
        else
        {
            Debug.LogError("ClothEffect_ItemBagDetailCtrl LoadSealIconFinish, there is no icon: " + strIcon);
        }
        EnableSealLoadingTexture(false);
    }

    /// <summary>
    /// The effect name is set only when both the effect and its related item are found, otherwise
    /// the label keeps its old text; the seal icon loads only when the related item exists.
    /// </summary>
    private void LoadIcon(CEquipItem equipItem)
    {
        if (equipItem == null)
        {
            Debug.Log("Cloth Effect Load Icon Error: equipItem is null");
            return;
        }

        ClothEffectInfo effect = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
        CItemInfo eItemInfo = null;

        if (effect != null)
        {
            eItemInfo = StaticData.ItemDataMgr.GetByID(effect.m_RelatedItemId);
            if (eItemInfo != null)
            {
                m_LabelEffectName.text = eItemInfo.m_strName;
            }
        }

        if (equipItem.ItemInfo != null)
        {
            m_ItemIcon = equipItem.ItemInfo.m_strIcon;
            EnableItemLoadingTexture(true);
            IconLoader.LoadTextureAsync(equipItem.ItemInfo.m_strIcon, LoadItemIconFinish);
        }

        if (eItemInfo != null)
        {
            m_SealIcon = eItemInfo.m_strIcon;
            EnableSealLoadingTexture(true);
            IconLoader.LoadTextureAsync(eItemInfo.m_strIcon, LoadSealIconFinish);
        }
    }

    private void OnClickClose()
    {
        Hide();
    }

}
