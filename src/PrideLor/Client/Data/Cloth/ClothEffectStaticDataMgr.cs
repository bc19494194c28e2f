/*
 * Reads four cloth effect tables in one pass and indexes them for lookup. Only the effect table is
 * cross-indexed: each effect is stored by id and added to its suit group. An effect that names a
 * seal item is also added to that item's seal group. Suits, colours and level-ups are stored as
 * read. Nothing is cleared before reading, and every getter gives null on a missing id, or 0 for a
 * stone level, rather than throwing.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Cloth
{
	/// <summary>
	/// The cloth effect tables, read as the last section of the effect stream: effects, suits,
	/// colours and level-ups, each a ushort count then the records. Effects are grouped by suit
	/// (ClothEffectSuitMgr) and by the seal item they belong to (m_RelatedItemId); a seal item is
	/// also the effect stone, of its effects' level.
	/// </summary>
	public class ClothEffectStaticDataMgr
	{
		private Dictionary<uint, ClothEffectInfo> m_DicEffectInfo = new Dictionary<uint, ClothEffectInfo>();
		/// <summary>
		/// Suits are kept in file order in a list, so GetSuitInfoBySuitId scans it.
		/// </summary>
		private List<ClothEffectSuitInfo> m_ListSuitInfo = new List<ClothEffectSuitInfo>();
		private Dictionary<uint, ClothEffectSuitMgr> m_DicSuitMgr = new Dictionary<uint, ClothEffectSuitMgr>();
		private Dictionary<uint, ClothEffectSealInfo> m_DicSealInfo = new Dictionary<uint, ClothEffectSealInfo>();
		private Dictionary<uint, ClothEffectColorInfo> m_DicColorInfo = new Dictionary<uint, ClothEffectColorInfo>();
		private Dictionary<uint, ClothEffectLevelUpInfo> m_DicLevelUpInfo = new Dictionary<uint, ClothEffectLevelUpInfo>();

		public void Load(XQFileStream file)
		{
			ushort count = 0;
			file.ReadUShort(ref count);
			for (ushort i = 0; i < count; i++)
			{
				ClothEffectInfo info = new ClothEffectInfo();
				info.Load(file);
				// Uses the indexer, not Add, so a repeated effect id keeps the last row here.
				// Every row is still added to its suit and seal groups below.
				m_DicEffectInfo[info.m_EffectID] = info;

				ClothEffectSuitMgr suitMgr;
				if (!m_DicSuitMgr.TryGetValue(info.m_SuitID, out suitMgr))
				{
					suitMgr = new ClothEffectSuitMgr();
					m_DicSuitMgr.Add(info.m_SuitID, suitMgr);
				}
				suitMgr.AddClothEffectInfo(info);

				// 0 marks an effect with no seal item.
				if (info.m_RelatedItemId != 0)
				{
					ClothEffectSealInfo sealInfo;
					if (!m_DicSealInfo.TryGetValue(info.m_RelatedItemId, out sealInfo))
					{
						// The seal record takes its level and suit from the first effect naming
						// this item. Later effects of the same item only add their slot and id and
						// do not change them.
						sealInfo = new ClothEffectSealInfo(info.m_RelatedItemId, info.m_Level, info.m_SuitID);
						m_DicSealInfo.Add(info.m_RelatedItemId, sealInfo);
					}
					// The effect's stored slot number is cast to ItemCloth_Type to file it under
					// its cloth slot.
					sealInfo.AddClothEffect((ItemCloth_Type)info.m_ItemClothType, info.m_EffectID);
				}
			}

			// Count is reset before each section's ushort is read. If the read leaves it unset,
			// the loop runs zero times instead of reusing the previous section's count.
			count = 0;
			file.ReadUShort(ref count);
			for (ushort i = 0; i < count; i++)
			{
				ClothEffectSuitInfo info = new ClothEffectSuitInfo();
				info.Load(file);
				m_ListSuitInfo.Add(info);
			}

			count = 0;
			file.ReadUShort(ref count);
			for (ushort i = 0; i < count; i++)
			{
				ClothEffectColorInfo info = new ClothEffectColorInfo();
				info.Load(file);
				m_DicColorInfo[info.m_ColorID] = info;
			}

			count = 0;
			file.ReadUShort(ref count);
			for (ushort i = 0; i < count; i++)
			{
				ClothEffectLevelUpInfo info = new ClothEffectLevelUpInfo();
				info.Load(file);
				m_DicLevelUpInfo[info.m_EffectID] = info;
			}
		}

		public ClothEffectInfo GetClothEffectInfoByEffectId(uint effectId)
		{
			ClothEffectInfo info;
			m_DicEffectInfo.TryGetValue(effectId, out info);
			return info;
		}

		/// <summary>
		/// The effect the given one levels up to, null at the top level.
		/// </summary>
		public ClothEffectInfo GetNextLevelEffect(uint effectId)
		{
			// Two lookups: the level-up row for this id gives the next id, which is then found in
			// the effect table. A miss at either step gives null.
			ClothEffectLevelUpInfo levelUp = GetLevelUpInfo(effectId);
			return levelUp != null ? GetClothEffectInfoByEffectId(levelUp.m_NextLevelEffectId) : null;
		}

		public ClothEffectLevelUpInfo GetLevelUpInfo(uint effectId)
		{
			ClothEffectLevelUpInfo info;
			m_DicLevelUpInfo.TryGetValue(effectId, out info);
			return info;
		}

		public ClothEffectSealInfo GetClothEffectSealInfo(uint sealItemType)
		{
			ClothEffectSealInfo info;
			m_DicSealInfo.TryGetValue(sealItemType, out info);
			return info;
		}

		/// <summary>
		/// Any item that is the seal item of at least one effect counts as a stone.
		/// </summary>
		public bool CheckHasEffectStone(uint stoneId)
		{
			return m_DicSealInfo.ContainsKey(stoneId);
		}

		/// <summary>
		/// 0 when the item is no effect stone.
		/// </summary>
		public ushort GetStoneEffectLevelByStoneID(uint stoneId)
		{
			ClothEffectSealInfo info = GetClothEffectSealInfo(stoneId);
			return info != null ? info.Level : (ushort)0;
		}

		public ClothEffectColorInfo GetClothEffectColorInfo(uint colorId)
		{
			ClothEffectColorInfo info;
			m_DicColorInfo.TryGetValue(colorId, out info);
			return info;
		}

		public List<ClothEffectSuitInfo> ListSuitInfo()
		{
			// Returns the live list, not a copy, so a caller that changes it changes the manager's
			// data.
			return m_ListSuitInfo;
		}

		public ClothEffectSuitInfo GetSuitInfoBySuitId(uint suitId)
		{
			// Linear scan that returns the first suit with this id, or null.
			return m_ListSuitInfo.Find(info => info.m_SuitID == suitId);
		}

		public ClothEffectSuitMgr GetSuitMgr(uint suitId)
		{
			ClothEffectSuitMgr suitMgr;
			m_DicSuitMgr.TryGetValue(suitId, out suitMgr);
			return suitMgr;
		}
	}
}
