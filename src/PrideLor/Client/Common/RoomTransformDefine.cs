/*
 * RoomKickInfo bundles a role's ID, name and VIP state; RoomToOtherZone numbers zones from
 * Zone_World 0 up to Zone_Max 5.
 */
using System;

namespace PrideLor.Client.Common
{
	public struct RoomKickInfo
	{
		public UInt32 m_nRoleID;
		public string m_strRoleName;
		public bool m_bIsVIP;
		public UInt16 m_nVIPLevel;
	}

	public enum RoomToOtherZone : byte
	{
		Zone_World = 0,
		Zone_Lobby,
		Zone_NormalRoom,
		Zone_AmuseRoom,
        Zone_LanternRoom,
		Zone_Max,
	}
}
