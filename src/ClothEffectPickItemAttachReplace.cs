/*
 * Shows how many of a replace-seal item the main player owns next to how many the cloth effect
 * needs, as "owned/needed". The owned count is red when short and white when there are enough. The
 * override accepts only replace-seal seeds and hides the object for any other seed. The overload
 * looks up the seal info by item type and then the effect for the cloth slot, and writes the label
 * only when both lookups succeed.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using UnityEngine;

public class ClothEffectPickItemAttachReplace : ClothEffectPickItemAttachBase 
{
    [SerializeField]
    UILabel m_LabelInfo;

    public override void Show (CItemBase itemBase, IClothEffectSeed seed)
    {
        ClothEfffectReplaceSealSeed replaceSeed = seed as ClothEfffectReplaceSealSeed;
        uint itemType = itemBase.ItemInfo.m_nType;
        if (replaceSeed != null)
        {
            Show (itemType, replaceSeed.ClothType);
        }
        // This runs after the overload, so the final visibility depends only on whether the seed
        // was a replace seal.
        gameObject.SetActive(replaceSeed == null ? false : true);
    }

    public void Show(uint itemType, ItemCloth_Type clothType)
    {
        gameObject.SetActive(itemType == 0 ? false : true);
        ClothEffectStaticDataMgr mageEffectStaticDataMgr = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr;            
        ClothEffectSealInfo info = mageEffectStaticDataMgr.GetClothEffectSealInfo(itemType);
        if (info != null)
        {
            ClothEffectInfo effectInfo = mageEffectStaticDataMgr.GetClothEffectInfoByEffectId(info.GetEffectId(clothType));
            if (effectInfo != null)
            {
                uint itemCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(itemType);
                string colorStr = "[ff0000]";
                if (itemCount >= effectInfo.m_UseCount)
                {
                    colorStr = "[ffffff]";
                }
                // Example: owning 3 of 5 gives "[ff0000]3[-]/5", where [-] closes the colour tag
                // so only the count is coloured.
                m_LabelInfo.text = string.Format("{0}{1}[-]/{2}", colorStr, itemCount, effectInfo.m_UseCount);
            }
        }
    }
}
