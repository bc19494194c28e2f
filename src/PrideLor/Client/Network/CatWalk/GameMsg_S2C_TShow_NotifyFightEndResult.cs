/*
 * Defines TShowClothGroup, which reads and writes one cloth group made of cloth items, a percent
 * score and an effect type to item ID map. Also defines a plain CatWalkBattleGroupInfo holder and
 * the fight end notice. The notice's doDecode reads no bytes, so receiving it conveys only its
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.CatWalk
{
	public class TShowClothGroup
	{
		/// <summary>
		/// Null when the decoded count is zero, as is m_effectTypeToID.
		/// </summary>
		public List<Network.Item.ClothGroupItemInfo> m_listClothes;
		
		public Int16 m_nPercentScore;
		
		public Dictionary<uint, uint> m_effectTypeToID;
		
		public void doDecode(NetReadBuffer DataIn)
		{
			UInt16 nCnt = DataIn.GetUShort();
			if (nCnt > 0)
			{
				m_listClothes = new List<Network.Item.ClothGroupItemInfo>();
				for (UInt16 i = 0; i < nCnt; ++i)
				{
					Network.Item.ClothGroupItemInfo info = new Network.Item.ClothGroupItemInfo();
					info.DoDecode(DataIn);
					m_listClothes.Add(info);
				}				
			}
			
			// The score sits between the two counted sections, so it must be read after every
			// cloth item.
			m_nPercentScore = DataIn.GetShort();
			
			nCnt = DataIn.GetUShort();
			if (nCnt > 0)
			{
				m_effectTypeToID = new Dictionary<uint, uint>();
				for (UInt16 i = 0; i < nCnt; ++i)
				{
					uint nEffectType = DataIn.GetUInt();
					uint nColothItemID = DataIn.GetUInt();
					
					// A repeated effect type is logged and dropped, keeping the first item ID.
					// Re-encoding then sends fewer pairs than were read.
					if( m_effectTypeToID.ContainsKey(nEffectType) )
					{
						Debug.Log("Msg_CatWalk TShowClothGroup, Same Key " + nEffectType);
					}
					else
					{
						m_effectTypeToID.Add(nEffectType, nColothItemID);
					}
				}				
			}	
		}

		/// <summary>
		/// Writes the same layout doDecode reads; a null list or map is written as a zero count.
		/// </summary>
		public void DoEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort((UInt16)(m_listClothes != null ? m_listClothes.Count : 0));
			if (m_listClothes != null)
			{
				for (int i = 0; i < m_listClothes.Count; ++i)
				{
					m_listClothes[i].DoEncode(DataOut);
				}
			}

			DataOut.PutShort(m_nPercentScore);

			DataOut.PutUShort((UInt16)(m_effectTypeToID != null ? m_effectTypeToID.Count : 0));
			if (m_effectTypeToID != null)
			{
				// Pairs go out in the dictionary's enumeration order, which need not match the
				// order they were read in.
				foreach (KeyValuePair<uint, uint> pair in m_effectTypeToID)
				{
					DataOut.PutUInt(pair.Key);
					DataOut.PutUInt(pair.Value);
				}
			}
		}
	}

	public class CatWalkBattleGroupInfo
	{
		public uint m_nID = 0;

		// 群名
		public String m_strName;

		// 当前群徽标
		public UInt16 m_nBadge = 0;
		
		public byte m_nCurRoundScore = 0;		
	}
		
	public class GameMsg_S2C_TShow_NotifyFightEndResult : GameMsgBase
	{		
		public GameMsg_S2C_TShow_NotifyFightEndResult()
			: base(GameMsgType.MSG_S2C_TShow_NotifyFightEnd)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_TShow_NotifyFightEndResult();
		}
	}
}
