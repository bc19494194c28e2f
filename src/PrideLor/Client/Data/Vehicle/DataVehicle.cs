/*
 * Reads a binary table of vehicle records into memory and finds records in it by vehicle ID or by
 * item type. VehicleInfoMgr.LoadVehicleDataInfo reads a ushort record count, then has each new
 * VehicleInfo consume its own fields from the same stream in a fixed order. The stream is closed
 * once every record is read. Both lookups scan the list in load order and return the first match,
 * or null when none matches.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Vehicle
{
	public class VehicleInfo
	{
		public uint m_nVehicleID = 0;
		public uint m_nVehicleItemType = 0;
		public string m_strVehicleName = string.Empty;
		public string m_strResourceName = string.Empty;
		public string m_strVehicleAniName = string.Empty;
		public string m_strStandbyAniName = string.Empty;
		public string m_strMovingAniName = string.Empty;
		public byte m_nVehicleType = 0;
		public int m_nMaxPassenger = 0;
		public float m_nVehicleSpeed = 0f;

		public VehicleInfo()
		{
		}

		/// <summary>
		/// Field order must match the file layout exactly: ID, item type, vehicle type, max
		/// passengers, speed, then five length-prefixed strings.
		/// </summary>
		public bool Load(ref XQFileStream file)
		{
			file.ReadUInt(ref m_nVehicleID);
			file.ReadUInt(ref m_nVehicleItemType);
			file.ReadByte(ref m_nVehicleType);
			file.ReadInt(ref m_nMaxPassenger);
			int Speed = 0;
			file.ReadInt(ref Speed);
			// Speed is stored as an integer in tenths, so a stored 25 becomes 2.5f.
			m_nVehicleSpeed = Speed / 10f;

			// Each string is preceded by its ushort length; uLen is reused for all five strings.
			ushort uLen = 0;
			file.ReadUShort(ref uLen);
			file.ReadString(ref m_strVehicleName, uLen);
			file.ReadUShort(ref uLen);
			file.ReadString(ref m_strResourceName, uLen);
			file.ReadUShort(ref uLen);
			file.ReadString(ref m_strVehicleAniName, uLen);
			file.ReadUShort(ref uLen);
			file.ReadString(ref m_strStandbyAniName, uLen);
			file.ReadUShort(ref uLen);
			file.ReadString(ref m_strMovingAniName, uLen);
			return true;
		}
	}
	//class VehicleInfo

	public class VehicleInfoMgr
	{
		List<VehicleInfo> m_ListVehicleInfo = new List<VehicleInfo>();

		public VehicleInfoMgr()
		{
		}

		public bool LoadVehicleDataInfo(XQFileStream file)
		{
			if (file != null && file.IsOpen())
			{
				ushort count = 0;
				file.ReadUShort(ref count);

				// Clearing here means a successful reload replaces the old table, while a closed
				// or null stream returns false and keeps the old table.
				m_ListVehicleInfo.Clear();
				for (int i = 0; i < count; i++)
				{
					VehicleInfo vehicleInfo = new VehicleInfo();
					vehicleInfo.Load(ref file);
					m_ListVehicleInfo.Add(vehicleInfo);
				}
				// The stream is closed here on success, so the caller must not read from it
				// afterwards.
				file.Close();
				return true;
			}
			return false;
		}

		public VehicleInfo GetVehicleInfoByID(uint vehicleID)
		{
			VehicleInfo retVehicleInfo = null;
			for (int i=0;i< m_ListVehicleInfo.Count ; i++)
			{
				// With duplicate IDs, the earliest loaded record wins.
				if( m_ListVehicleInfo[i] != null
					&& m_ListVehicleInfo[i].m_nVehicleID == vehicleID )
				{
					retVehicleInfo = m_ListVehicleInfo[i];
					break;
				}
			}

			return retVehicleInfo;
		}

		public VehicleInfo GetVehicleInfoByItemType(uint itemType)
		{
			VehicleInfo retVehicleInfo = null;
			for (int i = 0; i < m_ListVehicleInfo.Count; i++)
			{
				if (m_ListVehicleInfo[i] != null
					&& m_ListVehicleInfo[i].m_nVehicleItemType == itemType)
				{
					retVehicleInfo = m_ListVehicleInfo[i];
					break;
				}
			}

			return retVehicleInfo;
		}
	}
}
