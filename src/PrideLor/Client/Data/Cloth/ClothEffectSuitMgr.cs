/*
 * Gathers the cloth effect rows of one suit. Each added row bumps a count, records its cloth part,
 * raises that part's highest level and joins a list for its level.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Cloth
{
	//衣服类型属性相同作为一个套装，同一个类型不同属性，例如不同颜色的衣服有多套类型则是一样的
	//客户端根据类型和属性协议将穿戴的物品转化为效果时，如果检查出来穿戴了两个相同类型的物品，那么
	//会在效果传给服务器后自动判别类型相同时只能传来时间最近的那个类型的效果。
	
	public class ClothEffectSuitMgr
	{
		private uint m_SuitId;
		private uint m_SuitCount;
		private List<ItemCloth_Type> m_ListClothType = new List<ItemCloth_Type>();
		//不同等级的同一部件对应不同的属性变化规则
		private SortedDictionary< ushort, List<ClothEffectInfo> > m_DicClothEffectInfo = new SortedDictionary< ushort, List<ClothEffectInfo> >();
		/// <summary>
		/// Holds the highest level seen per cloth part; a part never added reads as 0 through
		/// GetClothPosMaxLevel.
		/// </summary>
		Dictionary<ItemCloth_Type,ushort> m_DicClothTypeLevel = new Dictionary<ItemCloth_Type, ushort>();
		
		public ClothEffectSuitMgr()
		{
		}
		
		public List<ItemCloth_Type> ListEquipClothType
		{
			get
			{
				return m_ListClothType;
			}
		}
		
		public uint SuitID
		{
			get
			{
				return m_SuitId;
			}
		}
		
		public uint SuitCount
		{
			get
			{
				return m_SuitCount;
			}
		}
		
		public SortedDictionary< ushort, List<ClothEffectInfo> > DicClothEffectInfo
		{
			get
			{
				return m_DicClothEffectInfo;
			}
		}
		
		public void AddClothEffectInfo( ClothEffectInfo effectInfo )
		{
			// Example: adding Body at level 1, Body at level 3 and Leg at level 2 gives SuitCount
			// 3, parts [Body, Leg], highest levels Body 3 and Leg 2, and levels 1, 2 and 3 each
			// holding one row, in ascending key order.
			m_SuitCount++;
			ItemCloth_Type clothtype = (ItemCloth_Type)effectInfo.m_ItemClothType;
			// Each part is kept once, in order of first arrival.
			if( !m_ListClothType.Contains( clothtype) )
			{
				m_ListClothType.Add( clothtype );
			}
			//这个地方目前需求是没有同类型可以叠加上去的情况，有的话需要进行覆盖
			//暂时不考虑这里的处理，穿一种衣服有两套效果目前不可能
			if( !m_DicClothTypeLevel.ContainsKey(clothtype) )
			{
				m_DicClothTypeLevel.Add(clothtype, effectInfo.m_Level);
			}
			else if( m_DicClothTypeLevel[clothtype] < effectInfo.m_Level )
			{
				m_DicClothTypeLevel[clothtype] =  effectInfo.m_Level;
			}
			
			if( !m_DicClothEffectInfo.ContainsKey(effectInfo.m_Level) )
			{
				m_DicClothEffectInfo.Add(effectInfo.m_Level ,new List<ClothEffectInfo>());
			}
			
			m_DicClothEffectInfo[effectInfo.m_Level].Add( effectInfo );
		}
		
		public ushort GetClothPosMaxLevel( ItemCloth_Type clothType )
		{
			ushort uLevel = 0 ;
			m_DicClothTypeLevel.TryGetValue(clothType,out uLevel);
			return uLevel;
		}
	}
}
