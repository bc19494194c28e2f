/*
 * Collects the effect id of each cloth part for one seal item type, level and suit. AddClothEffect
 * fills the per-part map, and ClothType and GetEffectId read it.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Cloth
{
	public class ClothEffectSealInfo
	{
		private uint m_SealItemType;
		private ushort m_Level;
		private ushort m_SuitID;
		/// <summary>
		/// Keyed by cloth part, with one effect id per part.
		/// </summary>
		private Dictionary<ItemCloth_Type,uint> m_DicPartEffectId = new Dictionary<ItemCloth_Type, uint>();
		public ClothEffectSealInfo( uint sealItemType , ushort level, ushort suitId )
		{
			m_SealItemType = sealItemType;
			m_Level = level;
			m_SuitID = suitId;
		}
		
		public uint ItemType
		{
			get
			{
				return m_SealItemType;
			}
		}
		
		public ushort Level
		{
			get
			{
				return m_Level;
			}
		}
		
		public ushort SuitID
		{
			get
			{
				return m_SuitID;
			}
		}
		
		public ItemCloth_Type ClothType
		{
			get
			{
				// With no parts the result is ItemCloth_Type_Begin; with exactly one part it is
				// that part's type.
				if( m_DicPartEffectId.Count > 1 )
				{
					// 证明混入了其他物品在右边那一列表里面，类型值直接填写非法类型交由界面决定
					return ItemCloth_Type.ItemCloth_Type_MaxNumber;
				}
				else
				{
					ItemCloth_Type curClothType = ItemCloth_Type.ItemCloth_Type_Begin;
					foreach( var iter in m_DicPartEffectId )
					{
						curClothType = iter.Key;
						break;
					}
					return curClothType;
				}
			}
		}
		
		public void AddClothEffect( ItemCloth_Type clothType, uint effectId )
		{
			// A repeated part is logged and ignored, so the first effect id for a part wins.
			if( m_DicPartEffectId.ContainsKey(clothType) )
			{
				Debug.Log("ClothEffectSealInfo Duplicate ItemCloth_Type,clothType is :" + clothType );
			}
			else
			{
				m_DicPartEffectId.Add(clothType, effectId );
			}
		}
		
		public uint GetEffectId(ItemCloth_Type clothType)
		{
			if( m_DicPartEffectId.ContainsKey(clothType) )
			{
				return m_DicPartEffectId[clothType];
			}
			else
			{
				// Parts without an effect give 0.
				return 0;
			}
		}
	}
}
