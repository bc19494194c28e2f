/*
 * Builds the list of couple-animation names one partner may play, based on the transform clothing
 * that both players have equipped. GetListCoupleAni resolves each player's cloth-effect transform
 * ID through GetClothEffectTransfromID, looking up the partner with the opposite gender flag. When
 * both IDs are zero, only animations not flagged as theme animations are kept. Otherwise an
 * animation is kept only when IsThemeAni matches its index against the ClothEffectAniInfo reached
 * through GetAniInfo. All lookups go through StaticData managers, and nothing is stored between
 * calls.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Data.Couple;

public class CoupleAni
{
	/// <summary>
	/// Names come back in the same order as the manager's animation list, using the boy or girl
	/// variant according to isBoy.
	/// </summary>
	public List<string> GetListCoupleAni( bool mainIsBoy, bool isBoy, PlayerBase player, PlayerBase couplePlayer)
	{
        List<string> list = new List<string>();
        List<CoupleAnimationInfo> listCoupleAni = StaticData.CoupleAnimationMgr.GetCoupleAnimation();
        CTransfomrInfoMgr mgr = StaticData.TransfomrInfoMgr;

        bool isCoupleAni = false;
        CoupleAnimationInfo info = null;

        uint mainClothEffectTransformID = 0;
        uint coupleClothEffectTransformID = 0;

        bool add = false;

        mainClothEffectTransformID = GetClothEffectTransfromID(player, isBoy);
        // The partner is looked up with !isBoy, so a boy main player is paired with the partner's
        // girl transform entry, and the reverse.
        coupleClothEffectTransformID = GetClothEffectTransfromID(couplePlayer, !isBoy);

        bool inTheme = InTheme(mainClothEffectTransformID, coupleClothEffectTransformID);

        for (int i = 0; i < listCoupleAni.Count; ++i)
        {
            info = listCoupleAni[i];
            isCoupleAni = mgr.IsThemeCoupleAni(info.m_nIndex);
            add = false;

            // Without a theme, every ordinary animation is offered. With a theme, ordinary
            // animations are dropped and only a matching theme one survives. For example, if both
            // IDs are 0, inTheme is false and only entries where IsThemeCoupleAni is false are
            // kept.
            if (!inTheme)
            {
                if (!isCoupleAni)
                {
                    add = true;
                }
            }
            else
            {
                add = IsThemeAni(info, isBoy, mainClothEffectTransformID, coupleClothEffectTransformID);
            }

            if (add)
            {
                if (isBoy)
                {
                    list.Add(info.m_BoyAniName);
                }
                else{
                    list.Add(info.m_GirlAniName);
                }
            }
        }

        return list;
	}

    /// <summary>
    /// Returns false only when neither player has a cloth-effect transform. For example, (5, 0)
    /// gives true and (0, 0) gives false.
    /// </summary>
    private bool InTheme(uint mainClothEffectTransformID, uint coupleClothEffectTransformID)
    {
        bool result = true;

        if (mainClothEffectTransformID == 0 && coupleClothEffectTransformID == 0)
        {
            result = false;
        }

        return result;
    }

    private bool IsThemeAni(CoupleAnimationInfo info, bool isBoy, uint mainClothEffectTransformID, uint coupleClothEffectTransformID)
    {
        bool isTheme = false;

        ClothEffectAniInfo aniInfo = null;

        // Different IDs mean at most one side's theme decides. Equal IDs are handled in the else
        // branch, where both are nonzero because this method only runs when InTheme is true.
        if (mainClothEffectTransformID != coupleClothEffectTransformID)
        {
            aniInfo = GetAniInfo(mainClothEffectTransformID);

            if (aniInfo != null)
            {
                if (isBoy)
                {
                    if (info.m_nIndex == aniInfo.MaleTransform)
                    {
                        isTheme = true;
                    }
                }
                else
                {
                    if (info.m_nIndex == aniInfo.FemalelTransform)
                    {
                        isTheme = true;
                    }
                }
            }

            
            // The partner's info is consulted only when the main player has none, for example when
            // the main ID is 0. If the main info exists but nothing matches, the result stays
            // false. The gender field compared here is the opposite of the one compared in the
            // main branch.
            if (aniInfo == null)
            {
                aniInfo = GetAniInfo(coupleClothEffectTransformID);
                if (aniInfo != null)
                {
                    if (!isBoy)
                    {
                        if (info.m_nIndex == aniInfo.MaleTransform)
                        {
                            isTheme = true;
                        }
                    }
                    else
                    {
                        if (info.m_nIndex == aniInfo.FemalelTransform)
                        {
                            isTheme = true;
                        }
                    }
                }
            }
            

        }
        else
        {
            // Both players wear the same theme, so the shared AllTransform index decides.
            aniInfo = GetAniInfo(mainClothEffectTransformID);

            if (aniInfo != null)
            {
                if (info.m_nIndex == aniInfo.AllTransform)
                {
                    isTheme = true;
                }
            }
        }
        return isTheme;
    }

    /// <summary>
    /// Two-step lookup: the cloth-effect ID gives the effect info, and that info's AniID gives the
    /// animation info. The result is null when the first step finds nothing.
    /// </summary>
    private ClothEffectAniInfo GetAniInfo(uint clothEffectTransformID)
    {
        ClothEffectAniInfo aniInfo = null;
        CTransfomrInfoMgr mgr = StaticData.TransfomrInfoMgr;
        CClothEffectTransformInfo effectInfo = mgr.GetClothEffectTransform(clothEffectTransformID);
        if (effectInfo != null)
        {
            aniInfo = mgr.GetClothEffectAniInfoByClothEffectTransformID(effectInfo.AniID);
        }
        return aniInfo;
    }

    /// <summary>
    /// Returns 0 when nothing is equipped in the transform slot or no cloth effect exists for that
    /// gender. Callers treat 0 as "no theme".
    /// </summary>
    private uint GetClothEffectTransfromID(PlayerBase player, bool isBoy)
    {
        CTransfomrInfoMgr mgr = StaticData.TransfomrInfoMgr;
        uint clothEffectTransformID = 0;
        CEquipItem equip = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Transform);
        if (equip != null)
        {
            uint transformID = mgr.GetTransformIDByItemType(equip.ItemInfo.m_nType);
            CClothEffectTransformInfo curClothEffectTransformInfo = mgr.GetClothEffectTransformByTransformID(transformID, isBoy);
            if (curClothEffectTransformInfo != null)
            {
                clothEffectTransformID = curClothEffectTransformInfo.ID;
            }
        }
        return clothEffectTransformID;
    }
}
