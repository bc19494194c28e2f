/*
 * Keeps per-player mall try-on state and runs the coroutines that dress a PlayerBase in items it
 * may not own, then restore its real look. BeginFitting creates or reuses a FittingData for a
 * player and makes it current. Every property and every try-on, take-off and query method then
 * works on that current record, so BeginFitting must run first. Try-on and take-off methods update
 * the record's cloth slots, badge list or mount, and drive the player's own async loaders step by
 * step. Revert methods restore a player's real look, and GetNeedBuyList and GetCurFittingList
 * compare the record with the player's actual items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Vehicle;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;

/// <summary>
/// 商城装备试穿
/// </summary>
public class MallFitting
{
    /// <summary>
    /// Record that all properties and try-on methods act on. It is null until the first
    /// BeginFitting, and EndFitting does not change it.
    /// </summary>
    private FittingData m_CurFitting;
    /// <summary>
    /// One FittingData per player, keyed by the PlayerBase reference. Records are kept when the
    /// current player switches, so each player's try-on state survives while another player is
    /// current.
    /// </summary>
    private Dictionary<PlayerBase, FittingData> m_AllFitting       = new Dictionary<PlayerBase, FittingData>();
    
    #region Property

    /// <summary>
    /// Reads through m_CurFitting, so this and the other properties need BeginFitting to have run.
    /// IsValid tells whether it has.
    /// </summary>
    public PlayerBase CurrentPlayer
    {
        get { return m_CurFitting.GetPlayer(); }
    }

    /// <summary>
    /// Maps each clothing slot to the item type tried on there, with 0 written when a slot is
    /// emptied. The methods below write into the slots through this returned dictionary.
    /// </summary>
    public Dictionary<ItemCloth_Type, uint> CurrentFittingCloths
    {
        get { return m_CurFitting.GetFittingCloths(); }
    }

    /// <summary>
    /// Badge item types by position. A 0 marks a free position, and TryOnBadge fills the last free
    /// one.
    /// </summary>
    public List<uint> CurrentFittingBadges
    {
        get { return m_CurFitting.GetFittingBadges(); }
    }

    /// <summary>
    /// Item type of the tried-on mount, 0 when none. TryOnVehicle and TryOffVehicle set it before
    /// they load or unload.
    /// </summary>
    public uint CurrentFittingVehicle
    {
        get { return m_CurFitting.GetFittingVehicle(); }
        set { m_CurFitting.SetFittingVehicle(value); }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// True once BeginFitting has run. GetHotCommendData checks this before touching the
    /// properties.
    /// </summary>
    public bool IsValid()
    {
        return (null != m_CurFitting);
    }

    /// <summary>
    /// Creates the player's record on first use and otherwise reuses it, so switching back to a
    /// player keeps what was already tried on.
    /// </summary>
    public void BeginFitting(PlayerBase ownerPlayer)
    {
        if (!m_AllFitting.ContainsKey(ownerPlayer))
        {
            FittingData tmpFitting = new FittingData(ownerPlayer);
            m_AllFitting.Add(ownerPlayer, tmpFitting);
        }
        m_CurFitting = m_AllFitting[ownerPlayer];
    }

    /// <summary>
    /// Only the dictionary entry is removed. m_CurFitting is not cleared here.
    /// </summary>
    public void EndFitting(PlayerBase ownerPlayer)
    {
        if (m_AllFitting.ContainsKey(ownerPlayer))
        {
            m_AllFitting.Remove(ownerPlayer);
        }
        else
        {
            Debug.LogWarning("The fitting data of " + ownerPlayer.name + " do not exist.");
        }
    }

    public void ClothInvalid()
    {
    }

    public int GetIdleBadgePos()
    {
        return 0;
    }

    /// <summary>
    /// 勋章位置是否合法
    /// </summary>
    /// <param name="nBadgePos"></param>
    /// <returns></returns>
    public bool IsValidBadgePos(int nBadgePos)
    {
        // Valid positions run from 0 to Count - 1. With three badge positions, 2 is valid, while 3
        // and -1 are not.
        return nBadgePos >= 0 && nBadgePos < CurrentFittingBadges.Count;
    }

    #endregion

    #region Load Cloth

    /// <summary>
    /// Restores one slot from the player's own equipment. With updatePart true the slot gets the
    /// equipped item's type, otherwise it gets 0, and the equipped item's cloth effect is reloaded.
    /// When RoleItem or the related equip is missing, the slot is set to 0 and nothing loads.
    /// </summary>
    IEnumerator LoadClothPart(ItemCloth_Type partType, bool updatePart = true)
    {
        uint usBodyID       = 0;
        if (CurrentPlayer.RoleItem != null)
        {
            CEquipItem equipItem = CurrentPlayer.RoleItem.GetRelatedEquip(partType);
            if (equipItem != null && equipItem.ItemInfo != null)
            {
                if (updatePart)
                {
                    usBodyID    = equipItem.ItemInfo.m_nType;
                }
                var itor        = CurrentPlayer.LoadClothEffect(equipItem.m_EffectId, partType, equipItem.ItemInfo.m_ClothColor);
                // Drives the inner coroutine by hand, yielding once per inner step, so the work
                // spreads over frames inside the caller's single coroutine. The same pattern is
                // used throughout the class.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        // Written after loading finishes, so queries during the load still see the previous value.
        CurrentFittingCloths[partType]  = usBodyID;
    }
    #endregion

    #region Unload Cloth

    IEnumerator UnloadClothPart(ItemCloth_Type partType)
    {
        // The slot is cleared before the effect unload starts, so queries treat the part as
        // removed while the unload is still running.
        CurrentFittingCloths[partType]  = 0;
        var itor                        = CurrentPlayer.UnloadClothEffect(partType);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Keeps a suit exclusive with the Body and Leg pair. Trying on Body or Leg while a suit is
    /// recorded clears the suit slot, restores the other half from the player's own equipment and
    /// unloads the suit effect. Trying on a suit empties both Body and Leg. Other slots are left
    /// alone.
    /// </summary>
    IEnumerator TryOnClothHandleSuit(ItemCloth_Type partType)
    {
        IEnumerator initor  = null;
        if (partType == ItemCloth_Type.ItemCloth_Type_Body || partType == ItemCloth_Type.ItemCloth_Type_Leg)
        {
            // Example: suit 3005 is tried on, then Body 1002. The suit slot becomes 0, Leg is
            // reloaded from the player's own leg equipment, and the suit effect is unloaded.
            var usSuitID = CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Suit];
            if (usSuitID > 0)
            {
                CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Suit]    = 0;
                if (partType == ItemCloth_Type.ItemCloth_Type_Body)
                {
                    initor      = LoadClothPart(ItemCloth_Type.ItemCloth_Type_Leg);
                    while (initor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    initor      = LoadClothPart(ItemCloth_Type.ItemCloth_Type_Body);
                    while (initor.MoveNext())
                    {
                        yield return null;
                    }
                }
                initor          = CurrentPlayer.UnloadClothEffect(ItemCloth_Type.ItemCloth_Type_Suit);
                while (initor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else if (partType == ItemCloth_Type.ItemCloth_Type_Suit)
        {
            // TryOnCloth has already written the suit's type into its own slot, so only Body and
            // Leg are zeroed and unloaded here.
            initor              = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Body);
            while (initor.MoveNext())
            {
                yield return null;
            }
            initor              = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Leg);
            while (initor.MoveNext())
            {
                yield return null;
            }
        }
    }
    #endregion

    #region Try on

    /// <summary>
    /// 试穿
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    public IEnumerator TryOnCloth(CItemInfo itemInfo)
    {
        // Steps run in a fixed order: clear a conflicting socks/tattoo-leg slot, unload the old
        // effect, record the new type, settle suit conflicts, then load the body part and its
        // effect. The slot is written before the loads, so it already names the new item while
        // loading runs.
        IEnumerator itor    = null;
        uint itemType       = itemInfo.m_nType;
        var partType        = (ItemCloth_Type)itemInfo.GetClothPos();
        string partResName  = itemInfo.m_strAtlas;
        var arExcludeType   = itemInfo.ExcludeItems;
        // 袜子和纹身腿是互斥关系
        var mutexType       = ItemCloth_Type.ItemCloth_Type_Begin;
        // ItemCloth_Type_Begin stands for no conflicting slot. Only socks and tattoo-leg map to
        // each other. For example, trying on socks while a tattoo-leg item is recorded zeroes and
        // unloads the tattoo-leg slot.
        if (partType == ItemCloth_Type.ItemCloth_Type_Socks)
        {
            mutexType       = ItemCloth_Type.ItemCloth_Type_TattooLeg;
        }
        else if (partType == ItemCloth_Type.ItemCloth_Type_TattooLeg)
        {
            mutexType       = ItemCloth_Type.ItemCloth_Type_Socks;
        }
        if (mutexType != ItemCloth_Type.ItemCloth_Type_Begin)
        {
            var mutexItemType   = CurrentFittingCloths[mutexType];
            if (mutexItemType != 0)
            {
                CurrentFittingCloths[mutexType] = 0;
                // The conflicting slot is cleared even when the incoming item is already tried on,
                // because this step is not gated by the check that follows.
                itor            = CurrentPlayer.UnloadBodyPartAsync(mutexType, true, true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        // 试穿
        if (itemType > 0 && itemType != CurrentFittingCloths[partType])
        {
            // Reached only for a non-zero type that differs from the slot, so repeating a try-on
            // reloads nothing.
            itor        = CurrentPlayer.UnloadClothEffect(partType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            CurrentFittingCloths[partType]  = itemType;
            itor        = TryOnClothHandleSuit(partType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The resource file name is the item's atlas name plus ".clh", and ExcludeItems is
            // passed on to the loader.
            itor        = CurrentPlayer.LoadBodyPartAsync(itemType, partType, partResName + ".clh", arExcludeType, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            //尝试套装服装时并未佩戴服装 要加载配饰
            itor = CurrentPlayer.LoadClothEffect(itemInfo.m_nClothEffect, partType, itemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Called with false after clothing, and with true after a mount loads in TryOnVehicle.
            CurrentPlayer.ChangeRoleCameraField(false);
        }
    }

    /// <summary>
    /// 试穿徽章
    /// </summary>
    /// <param name="itemType"></param>
    /// <returns></returns>
    public IEnumerator TryOnBadge(uint itemType)
    {
        // Adds a badge only once: type 0, or a type already in the list, does nothing. Each gene
        // entry of the badge loads a body part and a cloth effect, and only then is the type
        // stored.
        var ownerPlayer     = CurrentPlayer;
        if (itemType > 0 && CurrentFittingBadges.IndexOf(itemType) == -1)
        {
            // A missing or empty gene map from RoleStyle leaves the badge list unchanged.
            Dictionary<ushort, GeneInfo> allGeneInfo    = ownerPlayer.RoleStyle.GetBadgeGeneInfo(itemType);
            if (allGeneInfo != null && allGeneInfo.Count > 0)
            {
                CItemInfo itemInfo  = null;
                IEnumerator itor    = null;
                var dicEnumerator   = allGeneInfo.GetEnumerator();
                while (dicEnumerator.MoveNext())
                {
                    GeneInfo tmpGene= dicEnumerator.Current.Value;
                    itemInfo        = ItemDataMgr.GetByID(tmpGene.m_GeneItemID);
                    if (itemInfo != null)
                    {
                        // Each gene's item supplies the slot and the atlas name, while the badge's
                        // own type is passed as the item type.
                        itor        = ownerPlayer.LoadBodyPartAsync(itemType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor        = CurrentPlayer.LoadClothEffect(tmpGene.m_GeneEffectID, tmpGene.m_BodyPart, tmpGene.m_ClothColor);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                // Scans from the end and fills the last free position. For example, [5, 0, 0]
                // becomes [5, 0, 7] for badge 7. If no position is 0, the parts stay loaded but
                // the type is not recorded.
                for (int nPos = CurrentFittingBadges.Count - 1; nPos >= 0; nPos--)
                {
                    if (CurrentFittingBadges[nPos] == 0)
                    {
                        CurrentFittingBadges[nPos]   = itemType;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 试穿坐骑
    /// </summary>
    /// <param name="itemType"></param>
    /// <returns></returns>
    public IEnumerator TryOnVehicle(uint itemType)
    {
        // Type 0, or the mount already recorded, does nothing. Otherwise the mount is recorded
        // before any load, so IsCurrentFittingVehicle is already true while loading runs.
        if (itemType > 0 && CurrentFittingVehicle != itemType)
        {
            CurrentFittingVehicle           = itemType;

            // The loading indicator is shown and hidden around the lookup even when no VehicleInfo
            // is found.
            LoadingMgr.ShowLoading(true);
            VehicleInfo tempInfo            = VehicleMgr.GetVehicleInfoByItemType(itemType);
            if (tempInfo != null)
            {
                // Loading is skipped when the player already rides this vehicle.
                if (CurrentPlayer.RoleStyle.CurVehicle != tempInfo.m_nVehicleID)
                {
                    var itor                = CurrentPlayer.LoadVehicleAsync(tempInfo.m_nVehicleID, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                CurrentPlayer.ChangeRoleCameraField(true);
            }
            LoadingMgr.ShowLoading(false);
        }
    }

    #endregion

     #region UnLoad

    /// <summary>
    /// 脱下
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    public IEnumerator TryOffCloth(CItemInfo itemInfo)
    {
        // Acts only when this exact item is the one recorded in its slot.
        var itemType            = itemInfo.m_nType;
        var cloType             = (ItemCloth_Type)itemInfo.GetClothPos();
        IEnumerator itor        = null;
        if (itemType > 0 && CurrentFittingCloths[cloType] == itemType)
        {
            // The body part is unloaded first. UnloadClothPart then zeroes the slot and removes
            // the effect, after which the player's own gear for that slot is put back.
            itor                = CurrentPlayer.UnloadBodyPartAsync(cloType, false, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor                = UnloadClothPart(cloType);
            while (itor.MoveNext())
            {
                yield return null;
            }

            //玩家可能身上没有这件服装 像加载该角色当前的装备
            if (CurrentPlayer.RoleItem != null)
            {
                // If the player has an equip for the slot, only its cloth effect is reloaded. If
                // not, and a suit was removed, Body and Leg are rebuilt from the player's
                // equipment, and their types are written into the slots.
                var tmpEquipItem = CurrentPlayer.RoleItem.GetRelatedEquip(cloType);
                if (tmpEquipItem != null && tmpEquipItem.ItemInfo != null)
                {
                    itor    = CurrentPlayer.LoadClothEffect(tmpEquipItem.m_EffectId, cloType, tmpEquipItem.ItemInfo.m_ClothColor);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else if (cloType == ItemCloth_Type.ItemCloth_Type_Suit)
                {
                    itor    = LoadClothPart(ItemCloth_Type.ItemCloth_Type_Body, true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor    = LoadClothPart(ItemCloth_Type.ItemCloth_Type_Leg, true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 脱下徽章
    /// </summary>
    /// <param name="badgePos"></param>
    /// <returns></returns>
    public IEnumerator TryOffBadge(int badgePos)
    {
        // Removes the badge at a position, then takes off and re-applies every later non-zero
        // badge. Nothing changes when the position is invalid, the slot is 0, or ItemDataMgr has
        // no entry for the badge type.
        if (IsValidBadgePos(badgePos))
        {
            uint usBadgeType            = CurrentFittingBadges[badgePos];
            if (usBadgeType > 0)
            {
                CItemInfo itemInfo      = ItemDataMgr.GetByID(usBadgeType);
                if (itemInfo != null)
                {
                    Dictionary<ushort, GeneInfo> allGeneInfo = CurrentPlayer.RoleStyle.GetBadgeGeneInfo(usBadgeType);
                    if (allGeneInfo != null && allGeneInfo.Count > 0)
                    {
                        var dicEnumerator       = allGeneInfo.GetEnumerator();
                        while (dicEnumerator.MoveNext())
                        {
                            GeneInfo tmpGene    = dicEnumerator.Current.Value;
                            // UnloadBodyPartAsync receives the badge type, once per gene entry.
                            var itor            = CurrentPlayer.UnloadBodyPartAsync(usBadgeType);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                    CurrentFittingBadges[badgePos]  = 0;

                    // Trace for [A, B, C] when removing position 0. The slot becomes 0. B is taken
                    // off, which in turn takes off and re-applies C, and B is then re-applied to
                    // the last free slot. C is then cycled again, ending at [0, B, C].
                    for (int nPos = badgePos + 1; nPos < CurrentFittingBadges.Count; nPos++)
                    {
                        if (CurrentFittingBadges[nPos] <= 0)
                        {
                            continue;
                        }
                        uint usLaterBadge   = CurrentFittingBadges[nPos];
                        var itor            = TryOffBadge(nPos);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor                = TryOnBadge(usLaterBadge);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 脱下坐骑
    /// </summary>
    /// <returns></returns>
    public IEnumerator TryOffVehicle()
    {
        // The recorded mount is cleared first. The unload, the loading indicator and the camera
        // change happen only when VehicleInfo exists for the old type.
        if (CurrentFittingVehicle > 0)
        {
            uint nTempVehicle   = CurrentFittingVehicle;
            CurrentFittingVehicle   = 0;

            VehicleInfo tempInfo    = VehicleMgr.GetVehicleInfoByItemType(nTempVehicle);
            if (tempInfo != null)
            {
                LoadingMgr.ShowLoading(true);

                var itor            = CurrentPlayer.UnloadVehicleAsync(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                CurrentPlayer.ChangeRoleCameraField(false);

                LoadingMgr.ShowLoading(false);
            }
        }
    }

    #endregion

    #region Fitting Revert

    /// <summary>
    /// Restores a registered player's real look in order: body, cloth effects, badge effects,
    /// mount, then camera. InitData runs on the record first, and the record stays in m_AllFitting.
    /// Unregistered players are skipped without showing loading.
    /// </summary>
    public IEnumerator Revert(PlayerBase ownerPlayer, bool bShowLoading)
    {
        if (m_AllFitting.ContainsKey(ownerPlayer))
        {
            if (bShowLoading)
            {
                LoadingMgr.ShowLoading(true);
            }

            FittingData fittingData = m_AllFitting[ownerPlayer];
            fittingData.InitData();
            //更换服装
            var itor                = fittingData.GetPlayer().RevertBodyAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // 服装特效
            itor                    = fittingData.GetPlayer().RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // 勋章
            itor                    = fittingData.GetPlayer().RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // 坐骑
            itor                    = fittingData.GetPlayer().RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            fittingData.GetPlayer().ChangeRoleCameraField(false);

            if (bShowLoading)
            {
                LoadingMgr.ShowLoading(false);
            }
        }
    }

    /// <summary>
    /// Works like Revert but on the current player. It uses ReverBodyToNormalImageAsync for the
    /// body and has no separate cloth-effect step.
    /// </summary>
    public IEnumerator RevertCurrentPlayer(bool bShowLoading)
    {
        if (m_CurFitting != null && m_AllFitting.ContainsKey(CurrentPlayer))
        {
            if (bShowLoading)
            {
                LoadingMgr.ShowLoading(true);
            }

            FittingData fittingData = m_AllFitting[CurrentPlayer];
            fittingData.InitData();
            //更换服装
            var itor                = fittingData.GetPlayer().ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // 勋章
            itor                    = fittingData.GetPlayer().RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // 坐骑
            itor                    = fittingData.GetPlayer().RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            fittingData.GetPlayer().ChangeRoleCameraField(false);

            if (bShowLoading)
            {
                LoadingMgr.ShowLoading(false);
            }
        }
    }

    /// <summary>
    /// One loading indicator covers all players, so Revert is called with false. Adding or removing
    /// entries in m_AllFitting while this coroutine is paused mid-loop makes the Keys enumerator
    /// throw on its next step.
    /// </summary>
    public IEnumerator RevertAll()
    {
        LoadingMgr.ShowLoading(true);

        foreach (var ownerPlayer in m_AllFitting.Keys)
        {
            var itor    = Revert(ownerPlayer, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        LoadingMgr.ShowLoading(false);
    }

    #endregion

    #region Query
    /// <summary>
    /// 是否是当前已试穿的物品
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    public bool IsCurrentFittingEquip(CItemInfo itemInfo)
    {
        // Null returns false. Otherwise the item is checked as cloth, badge or mount, and anything
        // else is logged and reported as not tried on.
        if (itemInfo == null)
        {
            return false;
        }

        var itemClothType   = (ItemCloth_Type) itemInfo.GetClothPos ();
        uint itemType       = itemInfo.m_nType;
        if (itemInfo.IsCloth())
        {
            return IsCurrentFittingCloth(itemClothType, itemType);
        }
        if (itemInfo.IsBadge())
        {
            return IsCurrentFittingBadge(itemType);
        }
        if (itemInfo.IsVehicle())
        {
            return IsCurrentFittingVehicle(itemType);
        }

        Debug.Log("The equip item is invalid. Item type = " + itemType + "; Cloth type = " + itemClothType);
        return false;
    }

    public bool IsCurrentFittingCloth(ItemCloth_Type itemClothType, uint usItemType)
    {
        // Passing 0 matches a slot with nothing tried on.
        return (usItemType == CurrentFittingCloths[itemClothType]);
    }

    /// <summary>
    /// 是否是当前试穿的徽章
    /// </summary>
    /// <param name="usItemType"></param>
    /// <returns></returns>
    public bool IsCurrentFittingBadge(uint usItemType)
    {
        // Linear scan, so a type of 0 matches any free position.
        int nCount  = CurrentFittingBadges.Count;
        for (int nPos = 0; nPos < nCount; nPos++)
        {
            if (usItemType == CurrentFittingBadges[nPos])
            {
                return true;
            }
        }
        return false;
    }

    public bool IsCurrentFittingVehicle(uint usItemType)
    {
        if (CurrentFittingVehicle == usItemType)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当前角色已经装备的装备不用购买
    /// </summary>
    /// <param name="itemClothType"></param>
    /// <param name="usItemType"></param>
    /// <returns></returns>
    public bool CurrentPlayerHasCurrentEquip(ItemCloth_Type itemClothType, uint usItemType)
    {
        if (CurrentPlayer.RoleItem == null)
        {
            return false;
        }
        // Uses GetCurrentEquip, while the load paths use GetRelatedEquip. The result is true only
        // when that equip's type equals usItemType.
        CEquipItem tmpItemBase = CurrentPlayer.RoleItem.GetCurrentEquip(itemClothType);
        if (tmpItemBase == null)
        {
            return false;
        }
        return (usItemType == tmpItemBase.m_ItemInfo.m_nType);
    }

    /// <summary>
    /// 获取试穿需要购买的装备ID
    /// </summary>
    /// <returns></returns>
    public List<uint> GetNeedBuyList()
    {
        // Builds the list in order: clothes, badges, then the mount. An entry is skipped when it
        // is 0, not a mall good, precious, or already held by the player.
        List<uint> lstNeedBuyItem   = new List<uint>();

        bool bInit          = true;
        uint usItemType     = 0;

        foreach (var keyVal in CurrentFittingCloths)
        {
            usItemType          = keyVal.Value;
            if (usItemType <= 0)
            {
                continue;
            }

            MallGood mallGoods  = MallGoodsData.GetMallGoods(usItemType);
            if (mallGoods == null)
            {
                continue;
            }

            // 传家宝不用购买
            if (mallGoods.IsPrecious)
            {
                continue;
            }
            
            // Clothes count as held only when currently equipped in the same slot. For example,
            // Body 1001 tried on while the player wears 1001 on Body is not listed.
            bInit               = true;
            //已经有当前装备不用购买
            if (CurrentPlayerHasCurrentEquip(keyVal.Key, usItemType))
            {
                bInit           = false;
            }
            if (bInit)
            {
                lstNeedBuyItem.Add(usItemType);
            }            
        }

        CItemBase tmpItemBase           = null;
        for (ushort iCount = 0; iCount < CurrentFittingBadges.Count; iCount++)
        {
            usItemType                  = CurrentFittingBadges[iCount];
            if (usItemType <= 0)
            {
                continue;
            }

            MallGood mallGoods          = MallGoodsData.GetMallGoods(usItemType);
            if (mallGoods == null)
            {
                continue;
            }

            // 传家宝不用购买
            if (mallGoods.IsPrecious)
            {
                continue;
            }

            bInit                       = true;
            tmpItemBase                 = null;
            if (CurrentPlayer.RoleItem != null)
            {
                // Badges count as held when found in the badge column.
                tmpItemBase             = CurrentPlayer.RoleItem.GetItemByType(Item_Column.ItemPlayerColumn_Badge, usItemType);
            }
            if (tmpItemBase != null && usItemType == tmpItemBase.m_ItemInfo.m_nType)
            {
                bInit                   = false;
            }
            if (bInit)
            {
                lstNeedBuyItem.Add(usItemType);
            }  
        }
        usItemType                      = CurrentFittingVehicle;
        if (usItemType > 0)
        {
            MallGood mallGoods          = MallGoodsData.GetMallGoods(usItemType);
            if (mallGoods != null && !mallGoods.IsPrecious)
            {
                bInit                   = true;
                tmpItemBase             = null;
                if (CurrentPlayer.RoleItem != null)
                {
                    // The mount lookup calls GetItemByType without a column.
                    tmpItemBase         = CurrentPlayer.RoleItem.GetItemByType(usItemType);
                }
                if (tmpItemBase != null && usItemType == tmpItemBase.m_ItemInfo.m_nType)
                {
                    bInit               = false;
                }
                if (bInit)
                {
                    lstNeedBuyItem.Add(usItemType);
                }
            }
        }
        return lstNeedBuyItem;
    }

    /// <summary>
    /// 获取热卖推荐数据
    /// </summary>
    public CHotCommend GetHotCommendData()
    {
        if (!IsValid())
        {
            return null;
        }
        // Sex chooses the recommendation data. The index is passed by ref, so the cursor stored in
        // the current record can carry over between calls.
        Sex_Type sex = (this.CurrentPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female);
        return CMallCommendData.GetNextHotCommend(sex, ref m_CurFitting.m_uiHotCommendIndex);
    }

    /// <summary>
    /// 当前角色的申请列表
    /// </summary>
    public List<uint> GetCurFittingList()
    {
        // Unlike GetNeedBuyList, no zero, mall-good or precious filtering is applied. Every cloth
        // slot, badge position and the mount is listed when the player does not have that item.
        var lstFitting      = new List<uint>();

        foreach (var keyVal in CurrentFittingCloths)
        {
            // An empty cloth slot is listed as 0 when the player has nothing equipped there,
            // because CurrentPlayerHasCurrentEquip then returns false.
            if (!CurrentPlayerHasCurrentEquip(keyVal.Key, keyVal.Value))
            {
                lstFitting.Add(keyVal.Value);
            }
        }

        uint nBadgeType     = 0;
        CItemBase tmpItemBase    = null;
        int iTotalCount     = CurrentFittingBadges.Count;
        for (ushort iCount = 0; iCount < iTotalCount; iCount++)
        {
            tmpItemBase     = null;
            nBadgeType      = CurrentFittingBadges[iCount];
            if (CurrentPlayer.RoleItem != null)
            {
                tmpItemBase = CurrentPlayer.RoleItem.GetItemByType(Item_Column.ItemPlayerColumn_Badge, nBadgeType);
            }
            if (tmpItemBase == null || tmpItemBase.m_ItemInfo.m_nType != nBadgeType)
            {
                lstFitting.Add(nBadgeType);
            }
        }

        nBadgeType          = CurrentFittingVehicle;
        tmpItemBase         = null;
        if (CurrentPlayer.RoleItem != null)
        {
            tmpItemBase     = CurrentPlayer.RoleItem.GetItemByType(nBadgeType);
        }
        if (tmpItemBase == null || tmpItemBase.m_ItemInfo.m_nType != nBadgeType)
        {
            lstFitting.Add(nBadgeType);
        }

        return lstFitting;
    }
    #endregion
}
