/*
 * Reads one dye row: a uint color id and a uint color value, then one eight-part outfit for the
 * boy and one for the girl, eighteen uints in all.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Cloth
{
	//染色里面的每一套衣服对应的静态数据
	public class ClothEffectPreviewCloth
	{
		public uint m_ItemHair;
		public uint m_ItemFace; 
		public uint m_ItemBody;
		public uint m_ItemGloves;
		public uint m_ItemLeg;
		public uint m_ItemSuit;
		public uint m_ItemShoes;
		public uint m_ItemSkin;
		public ClothEffectPreviewCloth()
		{
			
		}
		
		public void Load( XQFileStream xFs )
		{
			// The eight slot ids are read in a fixed order, so the fields here must match the
			// column order in the file.
			m_ItemHair = xFs.ReadUInt();
			m_ItemFace = xFs.ReadUInt();
			m_ItemBody = xFs.ReadUInt();
			m_ItemGloves = xFs.ReadUInt();
			m_ItemLeg = xFs.ReadUInt();
			m_ItemSuit = xFs.ReadUInt();
			m_ItemShoes = xFs.ReadUInt();
			m_ItemSkin = xFs.ReadUInt();
		}
	}
	
	//染色的静态数据
	public class ClothEffectColorInfo : IStaticDataBase, IXQFileLoadable
	{
		public uint m_ColorID;
		public uint m_ColorValue;
		public ClothEffectPreviewCloth m_BoyCloth = new ClothEffectPreviewCloth();
		public ClothEffectPreviewCloth m_GirlCloth = new ClothEffectPreviewCloth();
		
		public ClothEffectColorInfo()
		{
		}
		
		public uint ID
		{
			get
			{
				return m_ColorID;
			}
		}
		
		/// <summary>
		/// No stream check is made, and true is always returned.
		/// </summary>
		public bool Load ( XQFileStream xFs )
		{
			m_ColorID = xFs.ReadUInt();
			m_ColorValue = xFs.ReadUInt();
			m_BoyCloth.Load(xFs);
			m_GirlCloth.Load(xFs);
			return true;
		}
	}
}
