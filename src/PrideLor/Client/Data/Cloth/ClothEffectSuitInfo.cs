/*
 * Reads one effect suit row: a ushort suit id, widened to uint for ID, followed by the name,
 * description, icon, atlas and preview texture strings.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
namespace PrideLor.Client.Data.Cloth
{
	public class ClothEffectSuitInfo : IStaticDataBase, IXQFileLoadable
	{
		public ushort m_SuitID;
		public string m_strName = string.Empty;
		public string m_strDesc = string.Empty;
		public string m_strIcon = string.Empty;
		public string m_strAtlas = string.Empty;
		public string m_strPreviewTex = string.Empty;
		
		public ClothEffectSuitInfo()
		{
		}
		
		public uint ID
		{
			get
			{
				return m_SuitID;
			}
		}
		
		public bool Load ( XQFileStream xFs )
		{
			m_SuitID = xFs.ReadUShort();
			// Each string is preceded by its own ushort length, so the five reads must stay in
			// this order.
			ushort strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_strName, strCount);
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_strDesc, strCount);
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_strIcon, strCount);
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_strAtlas, strCount);
			strCount = xFs.ReadUShort();
			xFs.ReadString(ref m_strPreviewTex, strCount);
			return true;
		}
	}
}
