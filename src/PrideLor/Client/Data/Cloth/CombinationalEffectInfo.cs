/*
 * Reads a combination effect row: an id, a name, a count-prefixed list of member effect ids and
 * the resource to show. It also answers whether an effect id is a member.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
namespace PrideLor.Client.Data.Cloth
{
	public class CombinationalEffectInfo : IStaticDataBase, IXQFileLoadable
	{
		public uint m_CombinationaID;
		public string m_CombinationalEffectName = string.Empty;
		public List<uint> m_ListCombinationaMember = new List<uint>();
		public string m_EffectResource = string.Empty;
		
		public CombinationalEffectInfo()
		{
		}
		
		public uint ID
		{
			get
			{
				return m_CombinationaID;
			}
		}
		
		public bool Load ( XQFileStream xFs )
		{
			m_CombinationaID = xFs.ReadUInt();
			ushort strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_CombinationalEffectName, strCount);
			// Members are appended to the existing list, so a second Load on the same object keeps
			// the first members too.
			ushort nCombinationalMemberCount = xFs.ReadUShort();
			for(int i = 0; i < nCombinationalMemberCount; ++i)
			{
				m_ListCombinationaMember.Add(xFs.ReadUInt());
			}
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_EffectResource, strCount);
			return true;
		}
		
		public bool HasEffectId(uint effectId)
		{
			// A linear scan; an empty member list returns false.
			for(int i = 0; i < m_ListCombinationaMember.Count; ++i)
			{
				if(m_ListCombinationaMember[i] == effectId)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
