/*
 * Reads one item cost entry from a stream: a uint item id, a ushort count and a signed int valid
 * time.
 */
using UnityEngine;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Cloth
{
	public class ClothEffectItemConfig
	{
		public uint ItemID;
		public ushort ItemCount;
		public int ValidTime;
		
		public ClothEffectItemConfig()
		{
		}
		
		public void Load( XQFileStream xFs )
		{
			ItemID = xFs.ReadUInt();
			ItemCount = xFs.ReadUShort();
			ValidTime = xFs.ReadInt();
		}
	}
}
