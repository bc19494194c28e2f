/*
 * Reads a level-up row: an effect id, the id it upgrades to, then a normal cost block and a
 * discounted one. Each block is a count-prefixed list of item entries followed by a money type and
 * amount.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Cloth
{
	public class ClothEffectLevelUpCostInfo
	{
		public List<ClothEffectItemConfig> m_ListLevelCostItem = new List<ClothEffectItemConfig>();
		public ushort m_LevelCostMoneyType;
		public uint m_LevelCostMoneyNum;
		
		public ClothEffectLevelUpCostInfo()
		{
		}
		
		public void Load( XQFileStream xFs )
		{
			// Entries are appended to the existing list, so loading the same object twice keeps
			// both sets.
			ushort nItemConfigCount = xFs.ReadUShort();
			for(int i = 0; i < nItemConfigCount; ++i)
			{
				ClothEffectItemConfig config = new ClothEffectItemConfig();
				config.Load(xFs);
				m_ListLevelCostItem.Add( config );
			}
			m_LevelCostMoneyType = xFs.ReadUShort();
			m_LevelCostMoneyNum = xFs.ReadUInt();
		}
	}
	
	public class ClothEffectLevelUpInfo : IStaticDataBase, IXQFileLoadable
	{
		public uint m_EffectID;
		public uint m_NextLevelEffectId;
		public ClothEffectLevelUpCostInfo m_LevelUpCostInfo = new ClothEffectLevelUpCostInfo();
		public ClothEffectLevelUpCostInfo m_DiscountsLevelUpCostInfo = new ClothEffectLevelUpCostInfo();
		
		public ClothEffectLevelUpInfo()
		{
		}
		public uint ID
		{
			get
			{
				return m_EffectID;
			}
		}
		
		public bool Load ( XQFileStream xFs )
		{
			// The two cost blocks share one layout and are read back to back.
			m_EffectID = xFs.ReadUInt();
			m_NextLevelEffectId = xFs.ReadUInt();
			m_LevelUpCostInfo.Load(xFs);
			m_DiscountsLevelUpCostInfo.Load(xFs);
			return true;
		}
	}
}
