/*
 * Shows the transform effects worn by a player and a partner on an info card. GetEffectTransformID
 * reads each player's equipped transform item, maps its type to a transform ID, and then maps that
 * ID to gender-specific effect info. The partner is looked up with the opposite gender flag. If
 * both players have a transform, the male and female rows are filled by gender; otherwise the
 * single row shows whichever one exists.
 */
using UnityEngine;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;

public class InfocardUI_TransformInfo : MonoBehaviour
{
    [SerializeField]
    TransformInfo m_MaleTransform;

    [SerializeField]
    TransformInfo m_FemaleTransform;

    [SerializeField]
    TransformInfo m_SingleTransform;

    /// <summary>
    /// One display row. InitUI with null hides the row; otherwise it shows the row and sets the
    /// effect name.
    /// </summary>
    [System.Serializable]
    class TransformInfo
    {
        [SerializeField]
        GameObject m_Transform;

        [SerializeField]
        UILabel m_LabelTransform;

        public void InitUI(CClothEffectTransformInfo info,bool allTransform)
        {
            m_Transform.SetActive(!(info == null));
            if (info != null)
            {
                m_LabelTransform.text = info.Name;
            }
        }
    }

    public void SetTransformInfo(PlayerBase mainPlayer,PlayerBase couplePlayer,bool mainIsBoy)
    {
        CClothEffectTransformInfo mainTransform = GetEffectTransformID(mainPlayer, mainIsBoy);
        // The partner is assumed to be the opposite gender of the main player.
        CClothEffectTransformInfo coupleTransform = GetEffectTransformID(couplePlayer, !mainIsBoy);
        bool bAllTransform = false;
        if (mainTransform != null && coupleTransform != null)
        {
            bAllTransform = true;
        }
        // All three rows are hidden first, so rows filled by an earlier call do not stay visible
        // unless they are set again below.
        m_MaleTransform.InitUI(null, false);
        m_FemaleTransform.InitUI(null, false);
        m_SingleTransform.InitUI(null, false);

        if (bAllTransform == true)
        {
            // Rows are chosen by gender. With mainIsBoy false, the main player's effect goes to
            // the female row and the partner's to the male row.
            if (mainIsBoy == true)
            {
                m_MaleTransform.InitUI(mainTransform,bAllTransform);
                m_FemaleTransform.InitUI(coupleTransform, bAllTransform);
            }
            else
            {
                m_MaleTransform.InitUI(coupleTransform, bAllTransform);
                m_FemaleTransform.InitUI(mainTransform, bAllTransform);
            }
        }
        else
        {
            // In this branch at most one of the two transforms is non-null, so the single row
            // shows that one or stays hidden.
            if (mainTransform != null)
            {
                m_SingleTransform.InitUI(mainTransform, false);
            }
            if (coupleTransform != null)
            {
                m_SingleTransform.InitUI(coupleTransform, false);
            }
        }
    }

    CClothEffectTransformInfo GetEffectTransformID(PlayerBase player, bool isBoy)
    {
        CClothEffectTransformInfo info = null;
        // A null player or RoleItem, or no equipped transform item, returns null, which hides the
        // row.
        if (player != null && player.RoleItem != null)
        {
            CEquipItem item = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Transform);
            if (item != null)
            {
                uint transformID = TransfomrInfoMgr.GetTransformIDByItemType(item.ItemInfo.m_nType);
                info = TransfomrInfoMgr.GetClothEffectTransformByTransformID(transformID, isBoy);
            }
        }
        return info;
    }
}
