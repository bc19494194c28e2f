/*
 * Keeps a preview ("fitting") copy of a player's outfit as a map from each of the 21 clothing
 * slots to the item shown there, and applies try-on and take-off requests to both that map and the
 * character model. PrepareFitting must run first to fill every slot from the real equipment, and
 * RevertFitting empties the map and restores the real body, effects and vehicle. Each change to
 * the map is reported to ItemBagControl through ClothTryOn/ClothTryOff. The IEnumerator methods
 * drive nested coroutines by hand, calling MoveNext and yielding null once per inner step, so a
 * caller must iterate them to completion for every step to happen.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;

public class ItemBagFitting {

	/// <summary>
	/// Holds the previewed item for each slot, or null for an empty slot; every public method
	/// except PrepareFitting indexes it directly, so all 21 keys must be present.
	/// </summary>
	private Dictionary<ItemCloth_Type, CEquipItem> m_FittingCloths = new Dictionary<ItemCloth_Type, CEquipItem>();
	private PlayerBase m_OwnerPlayer;
	private ItemBagControl m_ItemBagControl;
	
	public ItemBagFitting() {
		
	}
	
	public Dictionary<ItemCloth_Type, CEquipItem> FittingCloths {
		get{ return m_FittingCloths; }
	}
	
	private PlayerItem RoleItem {
		get {
			if(m_OwnerPlayer != null) {
				return m_OwnerPlayer.RoleItem;
			}
			return null;
		}
	}
	
	/// <summary>
	/// Valid only after PrepareFitting has filled all 21 slots for a non-null owner; it turns false
	/// again once RevertFitting clears the map.
	/// </summary>
	public bool IsValid() {
		if(null != m_OwnerPlayer && 21 == m_FittingCloths.Count) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this may run only while the map is empty, at
	/// first use or after RevertFitting. If the owner or its RoleItem is null, nothing is stored.
	/// </summary>
	public void PrepareFitting(PlayerBase ownerPlayer, ItemBagControl itemBagControl) {
		if(ownerPlayer != null && ownerPlayer.RoleItem != null) {
			m_OwnerPlayer = ownerPlayer;
			m_ItemBagControl = itemBagControl;
			CEquipItem equipItem = null;
			for(ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; (int)partType < 21; ++partType) {
				equipItem = RoleItem.GetCurrentEquip(partType);
				m_FittingCloths.Add(partType, equipItem);
			}
		}
	}
	
	/// <summary>
	/// For every slot whose real equipment is now empty, clears the preview slot and notifies the
	/// bag; for parts accepted by InUnequipType it also unloads the body part. Cloth effects are
	/// reverted last.
	/// </summary>
	public IEnumerator RefreshCloth() {
		IEnumerator coroutine = null;
		CEquipItem clothItem = null;
		if (RoleItem != null) {
			CEquipItem oldEquip = null;
			for (ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; (int)partType < 21; ++partType) {
				clothItem = RoleItem.GetCurrentEquip(partType);
				if (clothItem == null) {
	                oldEquip = m_FittingCloths[partType];
					m_FittingCloths[partType] = null;
	                m_ItemBagControl.ClothTryOff(oldEquip);
					// 执行常规UnloadBodyPart在很多时候都不能把身体部件卸载，不知道为什么，现在用异步操作来卸载
					if (CommonFunc.InUnequipType(partType) && m_OwnerPlayer != null) {
						coroutine = m_OwnerPlayer.UnloadBodyPartAsync(partType, true);
						while(coroutine.MoveNext()) {
							yield return null;
						}
					}
				}
			}
		}

		if (m_OwnerPlayer != null) {
			coroutine = m_OwnerPlayer.RevertClothEffectAsync();
            while(coroutine.MoveNext()) {
                yield return null;
            }
		}
	}
	
	/// <summary>
	/// Only reacts to changes in the Res column, and only when an owner with RoleItem is set.
	/// </summary>
	public void RefreshCloth(Item_Column column, ushort index) {
		if(column == Item_Column.ItemPlayerColumn_Res && m_OwnerPlayer != null && RoleItem != null) {
	        CEquipItem itemInside = RoleItem.GetItemByPos(column, index) as CEquipItem;
	        if(null != itemInside) {
	            ItemCloth_Type partType = (ItemCloth_Type)itemInside.GetClothPos();
	            if(IsValidPart(partType)) {
	                // An equipped item replaces the preview only while the owner is not
	                // transformed (TransformID 0).
	                if(itemInside.IsEquiped && m_OwnerPlayer.RoleAttr != null && m_OwnerPlayer.RoleAttr.TransformID == 0) {
	                    m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
	                    m_FittingCloths[partType] = itemInside;
	                    m_ItemBagControl.ClothTryOn(itemInside);
	                } else {
						// An unequipped item clears the preview slot only when the slot's current
						// equipment has the same m_anType.
						CEquipItem compareItem = RoleItem.GetCurrentEquip(partType);
						if (null != compareItem) {
							if (null != itemInside.ItemInfo && null != compareItem.ItemInfo) {
								if (itemInside.ItemInfo.m_anType == compareItem.ItemInfo.m_anType) {
		                            m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
		                            m_FittingCloths[partType] = null;
								}
							} else {
								Debug.LogError("ItemBagFitting RefreshCloth failed.ItemInfo can not be null,PartType="+partType);
							}
						}
					}
				}
			} else {
	            // No item is left at that position, so the first preview item missing from the
	            // ClothCapsule list is swapped for the slot's related equipment. The loop breaks
	            // right after, which also avoids further enumeration of Keys after the map has
	            // been written.
	            List<CItemBase> bodyPartList = RoleItem.GetItemList(Item_Column.ItemPlayerColumn_ClothCapsule);
				foreach(ItemCloth_Type partType in m_FittingCloths.Keys) {
		            if(null != m_FittingCloths[partType] && !bodyPartList.Contains(m_FittingCloths[partType])) {
						CEquipItem curEquip = RoleItem.GetRelatedEquip(partType);
						if(null != curEquip) {
		                    m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
		                    m_FittingCloths[partType] = curEquip;
		                    m_ItemBagControl.ClothTryOn(curEquip);
						}
						break;
		            }
				}
			}
		}
	}
	
	/// <summary>
	/// A transformed owner can only have the transform-slot item counted as worn. Otherwise the
	/// item counts as worn when its slot's preview item has the same m_nType. m_OwnerPlayer and its
	/// RoleAttr are dereferenced before any null check.
	/// </summary>
	public bool IsOnCloth(CEquipItem clothItem) {
		// 变身时衣服都无法穿上
		if (m_OwnerPlayer.RoleAttr.TransformID != 0 && clothItem.GetClothPos() != (ushort)ItemCloth_Type.ItemCloth_Type_Transform) {
			return false;
		}

		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		if (IsValidPart(partType)) {
			CEquipItem oldEquip = m_FittingCloths[partType];
			if (null != clothItem && null != oldEquip && clothItem.ItemInfo.m_nType == oldEquip.ItemInfo.m_nType) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// When a transform is previewed and a different part is tried on, every other slot except the
	/// transform slot, Skin and the new part is reloaded from the related equipment before the
	/// transform is unloaded.
	/// </summary>
	private IEnumerator TryOnClothHandleTransform(ItemCloth_Type partType) {
		IEnumerator coroutine = null;
		if (null != m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Transform] && partType != ItemCloth_Type.ItemCloth_Type_Transform) {
			ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Begin;
			for (int i = 0; i < 21; ++i) {
				part = (ItemCloth_Type)i;
				if (part != ItemCloth_Type.ItemCloth_Type_Transform
                    && ItemCloth_Type.ItemCloth_Type_Skin != part
					&& part != partType) {
					coroutine = LoadClothPart(part);
					while(coroutine.MoveNext()) {
						yield return null;
					}
				}
			}

			coroutine = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Transform);
			while(coroutine.MoveNext()) {
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Keeps suit against body/leg consistent. Example: trying on Body while a Suit is previewed
	/// sets clothType to Leg, reloads Leg from the real equipment, then unloads the Suit.
	/// </summary>
	private IEnumerator TryOnClothHandleSuit(ItemCloth_Type partType) {
		IEnumerator coroutine = null;
		if (partType == ItemCloth_Type.ItemCloth_Type_Body || partType == ItemCloth_Type.ItemCloth_Type_Leg) {
			if (m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Suit] != null) {
				ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Body;
				if (partType == ItemCloth_Type.ItemCloth_Type_Body) {
					clothType = ItemCloth_Type.ItemCloth_Type_Leg;
				}
				coroutine = LoadClothPart(clothType);
				while(coroutine.MoveNext()) {
					yield return null;
				}
				
				coroutine = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Suit);
				while(coroutine.MoveNext()) {
					yield return null;
				}
			}
		} else if (partType == ItemCloth_Type.ItemCloth_Type_Suit) {
			coroutine = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Body);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			coroutine = UnloadClothPart(ItemCloth_Type.ItemCloth_Type_Leg);
			while(coroutine.MoveNext()) {
				yield return null;
			}
		} else if (partType == ItemCloth_Type.ItemCloth_Type_Transform) {
			for (int i = 0; i < 21; ++i) {
				ItemCloth_Type part = (ItemCloth_Type)i;
				if (part != ItemCloth_Type.ItemCloth_Type_Transform
                    && ItemCloth_Type.ItemCloth_Type_Skin != part) {
					coroutine = UnloadClothPart(part);
					while(coroutine.MoveNext()) {
						yield return null;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Puts the slot back to its related equipment and loads that item's effect, using the
	/// equipment's own cloth position as the effect slot.
	/// </summary>
	private IEnumerator LoadClothPart(ItemCloth_Type partType) {
		if(RoleItem != null) {
			m_FittingCloths[partType] = RoleItem.GetRelatedEquip(partType);
			m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);
			CEquipItem equipItem = RoleItem.GetRelatedEquip(partType);
			if(equipItem != null && equipItem.ItemInfo != null) {
				IEnumerator coroutine = m_OwnerPlayer.LoadClothEffect(equipItem.m_EffectId, (ItemCloth_Type)equipItem.GetClothPos(), equipItem.ItemInfo.m_ClothColor);
	            while(coroutine.MoveNext()) {
	                yield return null;
	            }
	        }
        }
	}
	
	/// <summary>
	/// Empties the preview slot before unloading its effect.
	/// </summary>
	private IEnumerator UnloadClothPart(ItemCloth_Type partType) {
        OffCloth(partType);
        IEnumerator coroutine = m_OwnerPlayer.UnloadClothEffect(partType);
        while(coroutine.MoveNext()) {
            yield return null;
        }
	}
	
	/// <summary>
	/// Synchronous counterpart of LoadClothPart: restores the slot from the related equipment
	/// without loading effects.
	/// </summary>
	private void OnCloth(ItemCloth_Type partType) {
		if(IsValidPart(partType) && RoleItem != null) {
			m_FittingCloths[partType] = RoleItem.GetRelatedEquip(partType);
            m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);
        }
	}
	
	private void OffCloth(ItemCloth_Type partType) {
		if(IsValidPart(partType)) {
			CEquipItem oldEquip = m_FittingCloths[partType];
			m_FittingCloths[partType] = null;
            m_ItemBagControl.ClothTryOff(oldEquip);
        }
	}
	
	/// <summary>
	/// Does nothing when the item is already previewed. The preview map is updated before any model
	/// work, then mutexes, effects, transform and suit are resolved in that order before the item's
	/// body part and effect are loaded.
	/// </summary>
	public IEnumerator TryOnCloth(CEquipItem clothItem) {
		if(!IsOnCloth(clothItem) && m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null) {
			IEnumerator coroutine = null;
			ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
			CEquipItem oldEquip = m_FittingCloths[partType];
			m_FittingCloths[partType] = clothItem;
            m_ItemBagControl.ClothTryOff(oldEquip);
			m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);

			// 时装/丝袜/绷带只能穿一层，互斥
			ItemCloth_Type tmpMutexType = ItemCloth_Type.ItemCloth_Type_Begin;
			if (partType == ItemCloth_Type.ItemCloth_Type_Socks) {
				tmpMutexType = ItemCloth_Type.ItemCloth_Type_TattooLeg;
			} else if (partType == ItemCloth_Type.ItemCloth_Type_TattooLeg) {
				tmpMutexType = ItemCloth_Type.ItemCloth_Type_Socks;
			}
			if (tmpMutexType != ItemCloth_Type.ItemCloth_Type_Begin) {
				CEquipItem gtMutexItem = m_FittingCloths[tmpMutexType];
				// 若已有互斥装备，预览则先脱下互斥装备
				if (gtMutexItem != null) {
					coroutine = TryOffCloth(gtMutexItem);
					while(coroutine.MoveNext()) {
						yield return null;
					}
				}
			}

			// The slot's old effect is unloaded before the new item's effect is loaded.
			coroutine = m_OwnerPlayer.UnloadClothEffect(partType);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			coroutine = TryOnClothHandleTransform(partType);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			coroutine = TryOnClothHandleSuit(partType);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			// The body-part resource name is the item's atlas name with ".clh" appended, and
			// ExcludeItems is passed along to LoadBodyPartAsync.
			coroutine = m_OwnerPlayer.LoadBodyPartAsync(clothItem.ItemInfo.m_nType, partType, clothItem.m_ItemInfo.m_strAtlas + ".clh", clothItem.m_ItemInfo.ExcludeItems);
  			while(coroutine.MoveNext()) {
				yield return null;
			}
			coroutine = m_OwnerPlayer.LoadClothEffect(clothItem.m_EffectId, partType, clothItem.ItemInfo.m_ClothColor);
			while(coroutine.MoveNext()) {
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Only items whose part is accepted by InUnequipType and that are currently previewed are
	/// taken off; for any other item the bag grid is refreshed instead.
	/// </summary>
	public IEnumerator TryOffCloth(CEquipItem clothItem) {
		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		if (CommonFunc.InUnequipType(partType) && IsOnCloth(clothItem)) {
			if(m_OwnerPlayer != null) {
				// Taking off a suit brings back the real body and leg items in the preview before
				// the suit is unloaded.
				if (partType == ItemCloth_Type.ItemCloth_Type_Suit) {
					OnCloth(ItemCloth_Type.ItemCloth_Type_Body);
					OnCloth(ItemCloth_Type.ItemCloth_Type_Leg);
				}
				IEnumerator coroutine = m_OwnerPlayer.UnloadBodyPartAsync(partType, true);
				while(coroutine.MoveNext()) {
					yield return null;
				}
				coroutine = UnloadClothPart(partType);
				while(coroutine.MoveNext()) {
					yield return null;
				}
				// After unloading, the effect of whatever is really equipped in that slot is
				// loaded again.
				CEquipItem newEquip = RoleItem.GetRelatedEquip(partType);
				if(newEquip != null) {
					coroutine = m_OwnerPlayer.LoadClothEffect(newEquip.m_EffectId, partType, newEquip.ItemInfo.m_ClothColor);
					while(coroutine.MoveNext()) {
						yield return null;
					}
				}
			}
        }
        else
        {
            m_ItemBagControl.RefreshGrid(clothItem);
        }
	}
	
	/// <summary>
	/// Unlike TryOffCloth, this skips the InUnequipType check, also restores all slots when a
	/// transform is removed, and passes false to UnloadBodyPartAsync.
	/// </summary>
	public IEnumerator ForceTryOffCloth(CEquipItem clothItem) {
		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		if (IsOnCloth(clothItem) && m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null) {
			if (partType == ItemCloth_Type.ItemCloth_Type_Suit) {
				OnCloth(ItemCloth_Type.ItemCloth_Type_Body);
				OnCloth(ItemCloth_Type.ItemCloth_Type_Leg);
			} else if (partType == ItemCloth_Type.ItemCloth_Type_Transform) {
				for (int i = 0; i < 21; ++i) {
					ItemCloth_Type part = (ItemCloth_Type)i;
					if (part != ItemCloth_Type.ItemCloth_Type_Transform && ItemCloth_Type.ItemCloth_Type_Skin != part) {
						OnCloth(part);
					}
				}
			}

			IEnumerator coroutine = m_OwnerPlayer.UnloadBodyPartAsync(partType, false);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			coroutine = UnloadClothPart(partType);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(partType);
			if(newEquip != null) {
				coroutine = m_OwnerPlayer.LoadClothEffect(newEquip.m_EffectId, partType, newEquip.ItemInfo.m_ClothColor);
				while(coroutine.MoveNext()) {
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing the map first leaves every indexed lookup invalid until PrepareFitting is called
	/// again. The loading screen is hidden again only after all three revert steps finish.
	/// </summary>
	public IEnumerator RevertFitting(bool bShowLoading) {
		if (bShowLoading) {
			LoadingMgr.ShowLoading(true);
        }

		m_FittingCloths.Clear();
		if(m_OwnerPlayer != null) {

			IEnumerator coroutine = m_OwnerPlayer.RevertBodyAsync(false);
			while(coroutine.MoveNext()) {
				yield return null;
			}
			
			coroutine = m_OwnerPlayer.RevertClothEffectAsync();
			while(coroutine.MoveNext()) {
				yield return null;
			}
			
			coroutine = m_OwnerPlayer.RevertVehicleAsync(false);
			while(coroutine.MoveNext()) {
				yield return null;
			}
        }
		
		if (bShowLoading) {
			LoadingMgr.ShowLoading(false);
        }
	}
	
	/// <summary>
	/// Slot indices 0 to 20 are valid, matching the 21 entries created by PrepareFitting.
	/// </summary>
	private bool IsValidPart(ItemCloth_Type clothType) {
		if ((int)clothType > -1 && (int)clothType < 21) {
			return true;
		}
		return false;
	}
}
