/*
 * Reads one cloth effect row and exposes its effect id as ID.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
namespace PrideLor.Client.Data.Cloth
{
	public class ClothEffectInfo : IStaticDataBase, IXQFileLoadable
	{
		public uint m_EffectID;
		public ushort m_SuitID;
		public string m_EffectName = string.Empty;
		public string m_ResourceName = string.Empty;
		public ushort m_Level;
		public ushort m_ItemClothType;
		public uint m_RelatedItemId;
		public uint m_UseCount;
		
		public ClothEffectInfo()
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
			m_EffectID = xFs.ReadUInt();
			m_SuitID = xFs.ReadUShort();
			// Each string is preceded by a ushort length that ReadString uses: first the effect
			// name, then the resource name. The fixed-size fields follow.
			ushort strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_EffectName, strCount);
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_ResourceName, strCount);
			m_Level = xFs.ReadUShort();
			m_ItemClothType = xFs.ReadUShort();
			m_RelatedItemId = xFs.ReadUInt();
			// Load never checks the stream and always returns true.
			m_UseCount = xFs.ReadUInt();
			return true;
		}
	}
}
