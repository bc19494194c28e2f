/*
 * Defines the wedding-room and blessing protocol. Plain record classes read their fields from a
 * shared NetReadBuffer in a fixed order, and each read advances the buffer for the next record or
 * field. Client-to-server messages only write request parameters in doEncode. Server-to-client
 * messages decode in doDecode, usually by delegating to one record or looping over a counted list
 * of records, and expose CreateMsg to build an empty instance. Lists are appended to and never
 * cleared, so decoding the same instance twice duplicates entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Wedding
{
	/// <summary>
	/// One row of a wedding room list page, decoded once per counted entry by
	/// GameMsg_S2C_RequestWeddingRoomListRes.
	/// </summary>
	public class WeddingRoomBriefInfo {

		public uint m_nRoomID;
		public string m_strRoomName = string.Empty;
		public bool m_bHasPwd;
		public byte m_nWeddingType;
		/// <summary>
		/// DoDecode reads exactly m_szPlayerSex.Length bytes, so resizing this array changes how
		/// many bytes are consumed and shifts the groom and bride fields after it.
		/// </summary>
		public byte[] m_szPlayerSex = new byte[8];
		public uint m_nGroomID;
		public string m_strGroomName = string.Empty;
		public uint m_nBrideID;
		public string m_strBrideName = string.Empty;
		
		public WeddingRoomBriefInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoomID = DataIn.GetUInt();
			m_strRoomName = DataIn.GetPerfixString();
			m_bHasPwd = DataIn.GetBool();
			m_nWeddingType = DataIn.GetByte();
			for (int i = 0; i < m_szPlayerSex.Length; ++i)
			{
				m_szPlayerSex[i] = DataIn.GetByte();
			}
			m_nGroomID = DataIn.GetUInt();
			m_strGroomName = DataIn.GetPerfixString();
			m_nBrideID = DataIn.GetUInt();
			m_strBrideName = DataIn.GetPerfixString();
		}

	}

	/// <summary>
	/// Full state of a room, decoded by GameMsg_S2C_EnterWeddingRoomSuc, including its guests.
	/// </summary>
	public class WeddingRoomWholeInfo {

		public uint m_nRoomID;
		public string m_strRoomName = string.Empty;
		public uint m_nGroomID;
		public uint m_nBrideID;
		public bool m_bHasPwd;
		public string m_strRoomPwd = string.Empty;
		public bool m_bIsHost;
		public byte m_nWeddingType;
		/// <summary>
		/// Filled from the uint named sec and widened to float, which keeps whole values exact only
		/// up to 16777216.
		/// </summary>
		public float m_nWeddingTimeRemain;
		public List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();
		public uint m_nPairID;
		
		public WeddingRoomWholeInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoomID = DataIn.GetUInt();
			// The pair id is read second on the wire even though it is declared last; the read
			// order here defines the layout, not the field order.
			m_nPairID = DataIn.GetUInt();
			m_strRoomName = DataIn.GetPerfixString();
			m_nGroomID = DataIn.GetUInt();
			m_nBrideID = DataIn.GetUInt();
			m_bHasPwd = DataIn.GetBool();
			m_strRoomPwd = DataIn.GetPerfixString();
			m_bIsHost = DataIn.GetBool();
			m_nWeddingType = DataIn.GetByte();
			uint sec = DataIn.GetUInt();
			m_nWeddingTimeRemain = sec;
			// The guest count is a ushort, and each WeddingRoomPlayer reads a variable-length
			// record, so the count and layout must match exactly or later guests are misread.
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; ++i)
			{
				WeddingRoomPlayer player = new WeddingRoomPlayer();
				player.DoDecode(DataIn);
				m_GuestList.Add(player);
			}
		}
	}

	/// <summary>
	/// One guest in a wedding room, with appearance, dance group, VIP level, medals, pose, vehicle
	/// seat and an optional pet; GetBriefAttr turns it into a BriefAttr.
	/// </summary>
	public class WeddingRoomPlayer {
		
		public uint m_RoleId;
		public string m_RoleName = string.Empty;
		public byte m_RoleSex;
		public byte m_RoleSkin;
		public string m_DanceGroupName = string.Empty;
		public byte m_DanceGroupPos;
		public ushort m_nDnaceGroupBadge;
		public ushort m_nDanceGroupEffect;
		public bool m_IsHost;
		public byte m_PlayerType;
		public bool m_bIsVIP;
		public ushort m_nVIPLevel;
		public List<MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();
		public byte m_nMoveType;
		public float m_fOrient;
		public float m_fPosX;
		public float m_fPosY;
		public float m_fPosZ;
		public ushort m_nTransformId;
		public NetReadBuffer m_ItemPacket;
		public NetReadBuffer m_GenePacket;
		public PlayerPet m_PlayerPet;
		/// <summary>
		/// The three vehicle fields are the last things DoDecode reads, after the medal list.
		/// </summary>
		public uint m_nCurVehicleID; // 当前载具ID
		public uint m_nCurVehicleOwnerID; // 当前载具拥有者ID
		public int m_nCurVehiclePos; // 当前载具站位
		public object m_Player;

		public WeddingRoomPlayer()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_RoleSex = DataIn.GetByte();
			m_RoleSkin = DataIn.GetByte();
			m_DanceGroupName = DataIn.GetPerfixString();
			m_DanceGroupPos = DataIn.GetByte();
			m_nDnaceGroupBadge = DataIn.GetUShort();
			m_nDanceGroupEffect = DataIn.GetUShort();
			m_IsHost = DataIn.GetBool();
			m_PlayerType = DataIn.GetByte();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nMoveType = DataIn.GetByte();
			m_fOrient = DataIn.GetFloat();
			m_fPosX = DataIn.GetFloat();
			m_fPosY = DataIn.GetFloat();
			m_fPosZ = DataIn.GetFloat();
			m_nTransformId = DataIn.GetUShort();
			// Item and gene data are kept as their own NetReadBuffers for later parsing; each
			// stays null when GetFixLenBytes returns null.
			byte[] itemPackMem = DataIn.GetFixLenBytes();
			if (itemPackMem != null)
			{
				m_ItemPacket = new NetReadBuffer(itemPackMem);
			}
			byte[] genePackMem = DataIn.GetFixLenBytes();
			if (genePackMem != null)
			{
				m_GenePacket = new NetReadBuffer(genePackMem);
			}
			// Pet data follows only when this flag is true; otherwise nothing is read and
			// m_PlayerPet stays null. Unlike PersonInfo, no pet skill data is read here.
			bool hasPet = DataIn.GetBool();
			if (hasPet == true)
			{
				m_PlayerPet = new PlayerPet();
				m_PlayerPet.DoDecode(DataIn);
			}
			// The ushort medal count is followed by that many MedalDisplayInfo records, read
			// before the vehicle fields.
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; i++) {
				MedalDisplayInfo info = new MedalDisplayInfo();
				info.doDecode(DataIn);
				m_listMedalInfo.Add(info);
			}
			m_nCurVehicleID = DataIn.GetUInt();
			m_nCurVehicleOwnerID = DataIn.GetUInt();
			m_nCurVehiclePos = DataIn.GetInt();
		}

		/// <summary>
		/// Builds a fresh BriefAttr from the decoded fields. m_bIsBoy is true only when m_RoleSex
		/// equals Sex_Type.Male. Badge and effect ids are cast from ushort to byte, which keeps
		/// only the low 8 bits, so badge 300 becomes 44.
		/// </summary>
		public BriefAttr GetBriefAttr() 
		{
			BriefAttr briefAttr = new BriefAttr();
			briefAttr.m_nRoleID = this.m_RoleId;
			briefAttr.m_strRoleName = this.m_RoleName;
			briefAttr.m_bIsBoy = this.m_RoleSex == (byte)Sex_Type.Male ? true : false;
			briefAttr.m_nSkinColor = this.m_RoleSkin;
			briefAttr.m_strDanceGroup = this.m_DanceGroupName;
			briefAttr.m_nDanceGroupPos = this.m_DanceGroupPos;
			briefAttr.m_nBadgeId = (byte)this.m_nDnaceGroupBadge;
			briefAttr.m_nEffectId = (byte)this.m_nDanceGroupEffect;
			briefAttr.m_bIsVIP = this.m_bIsVIP;
			briefAttr.m_nVIPLevel = this.m_nVIPLevel;
			briefAttr.m_nTransformId = this.m_nTransformId;
            // The vehicle id is passed on only when this player owns the vehicle; a passenger gets
            // 0 but keeps the seat position. For example, role 7 with owner 7 and vehicle 12
            // yields 12, and owner 9 yields 0.
            if(m_nCurVehicleOwnerID == m_RoleId)
                briefAttr.m_nVehicleID = m_nCurVehicleID;
			else
	            briefAttr.m_nVehicleID = 0;
			briefAttr.m_nVehiclePos = m_nCurVehiclePos;


			// Keeps the first icon for each medal type and logs and drops any later duplicate.
			// Because m_nType is cast to byte, types 1 and 257 count as the same key.
			for (int i = 0; i < m_listMedalInfo.Count; ++i) {
				byte type = (byte)m_listMedalInfo[i].m_nType;
				if (briefAttr.m_dicMedals.ContainsKey(type) == false)
				{
					briefAttr.m_dicMedals.Add(type, m_listMedalInfo[i].m_strIcon);
				}
				else
				{
					Debug.Log("WeddingRoomPlayer GetBriefAttr, Medal Type has same key: " + type);
				}
			}
			return briefAttr;
		}
	}

	/// <summary>
	/// One row of the blessing ranking, decoded per entry by GameMsg_S2C_GetBlessingRankListResult.
	/// </summary>
	public class BlessingRankItemInfo {

		public uint m_nRankId;
		public uint m_nCoupleId;
		public uint m_groomId;
		public string m_strGroomName = string.Empty;
		public uint m_brideId;
		public string m_strBrideName = string.Empty;
		public uint m_nBlessingValue;
		
		public BlessingRankItemInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRankId = DataIn.GetUInt();
			m_nCoupleId = DataIn.GetUInt();
			m_groomId = DataIn.GetUInt();
			m_strGroomName = DataIn.GetPerfixString();
			m_brideId = DataIn.GetUInt();
			m_strBrideName = DataIn.GetPerfixString();
			m_nBlessingValue = DataIn.GetUInt();
		}

	}

	/// <summary>
	/// One entry of the wedding record list, decoded by GameMsg_S2C_GetWeddingRecordListResult.
	/// </summary>
	public class WeddingStatusItemInfo {

		public uint m_nPairId;
		public bool m_bIsRunning;
		public uint m_groomId;
		public string m_strGroomName = string.Empty;
		public uint m_brideId;
		public string m_strBrideName = string.Empty;
		public bool m_bBlessed;
		
		public WeddingStatusItemInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nPairId = DataIn.GetUInt();
			m_bIsRunning = DataIn.GetBool();
			m_groomId = DataIn.GetUInt();
			m_strGroomName = DataIn.GetPerfixString();
			m_brideId = DataIn.GetUInt();
			m_strBrideName = DataIn.GetPerfixString();
			m_bBlessed = DataIn.GetBool();
		}
	}

	/// <summary>
	/// Appearance of one role as returned for GameMsg_C2S_GetPersonInfo. m_roleName stays null
	/// until DoDecode runs.
	/// </summary>
	public class PersonInfo {

		public uint m_nRoleId;
		public string m_roleName;
		public byte m_cSex;
		public byte m_cSkin;
		public NetReadBuffer m_ItemPacket;
		public NetReadBuffer m_GenePacket;
		public bool m_bHasPet;
		public PlayerPet m_PlayerPet;
		public PlayerPetSkill m_PlayerPetSkill;
		
		public PersonInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nRoleId = DataIn.GetUInt();
			m_roleName = DataIn.GetPerfixString();
			m_cSex = DataIn.GetByte();
			m_cSkin = DataIn.GetByte();
			byte[] itemPackMem = DataIn.GetFixLenBytes();
			if (itemPackMem != null)
			{
				m_ItemPacket = new NetReadBuffer(itemPackMem);
			}
			byte[] genePackMem = DataIn.GetFixLenBytes();
			if (genePackMem != null)
			{
				m_GenePacket = new NetReadBuffer(genePackMem);
			}
			m_bHasPet = DataIn.GetBool();
			// With a true flag, both the pet and its skill data follow, in that order; a false
			// flag reads neither, and both fields stay null.
			if (m_bHasPet == true)
			{
				m_PlayerPet = new PlayerPet();
				m_PlayerPet.DoDecode(DataIn);
				m_PlayerPetSkill = new PlayerPetSkill();
				m_PlayerPetSkill.DoDecode(DataIn);
			}
		}

	}

	/// <summary>
	/// Couple card decoded by GameMsg_S2C_GetCoupleInfoResult; the three strings are interleaved
	/// with uint fields in this exact order.
	/// </summary>
	public class WeddingBlessCardInfo {

		public uint m_rankId;
		public uint m_coupleId;
		public uint m_maleRoleId;
		public string m_maleRoleName;
		public uint m_femaleRoleId;
		public string m_femaleRoleName;
		public uint m_intimacy;
		public uint m_coupleData;
		public uint m_marriageData;
		public string m_loveDeclaration = string.Empty;
		public uint m_blessingValue;
		public uint m_nSmallRoleId;
		
		public WeddingBlessCardInfo()
		{
		}

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_rankId = DataIn.GetUInt();
			m_coupleId = DataIn.GetUInt();
			m_maleRoleId = DataIn.GetUInt();
			m_maleRoleName = DataIn.GetPerfixString();
			m_femaleRoleId = DataIn.GetUInt();
			m_femaleRoleName = DataIn.GetPerfixString();
			m_intimacy = DataIn.GetUInt();
			m_coupleData = DataIn.GetUInt();
			m_marriageData = DataIn.GetUInt();
			m_loveDeclaration = DataIn.GetPerfixString();
			m_blessingValue = DataIn.GetUInt();
			m_nSmallRoleId = DataIn.GetUInt();
		}
	}
	
	/// <summary>
	/// Requests one page of rooms; the page and the per-page count are sent as two ushorts.
	/// </summary>
	public class GameMsg_C2S_RequestWeddingRoomList : GameMsgBase {

		public ushort m_RequestPage;
		public ushort m_nRequestCount;
		
		public GameMsg_C2S_RequestWeddingRoomList() : base(GameMsgType.MSG_C2S_RequestWeddingRoomList)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_RequestPage);
			DataOut.PutUShort(m_nRequestCount);
			return true;
		}
	}

	public class GameMsg_S2C_RequestWeddingRoomListRes : GameMsgBase {
		
		public ushort m_nCurPage;
		public ushort m_nTotalCount;
		public List<WeddingRoomBriefInfo> m_RoomInfoList = new List<WeddingRoomBriefInfo>();
		
		public GameMsg_S2C_RequestWeddingRoomListRes() : base(GameMsgType.MSG_S2C_RequestWeddingRoomListRes)
		{
		}

		/// <summary>
		/// Three ushorts come before the rooms: current page, total count and the number of rooms
		/// in this message. Only nCount rooms are read, and the total can exceed it.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCurPage = DataIn.GetUShort();
			m_nTotalCount = DataIn.GetUShort();
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; ++i) {
				WeddingRoomBriefInfo info = new WeddingRoomBriefInfo();
				info.DoDecode(DataIn);
				m_RoomInfoList.Add(info);
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestWeddingRoomListRes();
		}
	}

	public class GameMsg_C2S_RequestCreateWeddingRoom : GameMsgBase {

		public byte m_WeddingType;
		public string m_RoomName = string.Empty;
		public string m_Password = string.Empty;
		
		public GameMsg_C2S_RequestCreateWeddingRoom() : base(GameMsgType.MSG_C2S_RequestCreateWeddingRoom)
		{
		}

		/// <summary>
		/// The name and the password are both passed to PutString; an empty password is still sent
		/// as a string field.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_WeddingType);
			DataOut.PutString(m_RoomName);
			DataOut.PutString(m_Password);
			return true;
		}
	}

	public class GameMsg_S2C_RequestCreateWeddingRoomFail : GameMsgBase {

		public byte m_ErrorType;
		public string m_strError = string.Empty;
		public int m_ItemNum;

		public GameMsg_S2C_RequestCreateWeddingRoomFail() : base(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail)
		{
		}

		/// <summary>
		/// A failure carries an error byte, an error text and an int item number, read in that
		/// order.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			m_ItemNum = DataIn.GetInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestCreateWeddingRoomFail();
		}
	}

	/// <summary>
	/// Sends only the room id, without the password that GameMsg_C2S_RequestEnterWeddingRoom
	/// carries.
	/// </summary>
	public class GameMsg_C2S_TryEnterWeddingRoom : GameMsgBase {

		public uint m_RoomId;
		
		public GameMsg_C2S_TryEnterWeddingRoom() : base(GameMsgType.MSG_C2S_TryEnterWeddingRoom)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RoomId);
			return true;
		}
	}

	public class GameMsg_S2C_TryEnterWeddingRoomFail : GameMsgBase {

		public uint m_RoomId;
		public byte m_ErrorType;
		public string m_strError = string.Empty;
		
		public GameMsg_S2C_TryEnterWeddingRoomFail() : base(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail)
		{
		}

		/// <summary>
		/// The room id is read first, before the error byte and text.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_RoomId = DataIn.GetUInt();
			m_ErrorType = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TryEnterWeddingRoomFail();
		}
	}

	public class GameMsg_C2S_RequestEnterWeddingRoom : GameMsgBase {

		public uint m_RoomId;
		public string m_RoomPwd = string.Empty;
		
		public GameMsg_C2S_RequestEnterWeddingRoom() : base(GameMsgType.MSG_C2S_RequestEnterWeddingRoom)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RoomId);
			DataOut.PutString(m_RoomPwd);
			return true;
		}
	}

	public class GameMsg_S2C_EnterWeddingRoomSuc : GameMsgBase {

		public WeddingRoomWholeInfo m_RoomInfo = new WeddingRoomWholeInfo();
		
		public GameMsg_S2C_EnterWeddingRoomSuc() : base(GameMsgType.MSG_S2C_EnterWeddingRoomSuc)
		{
		}

		/// <summary>
		/// The whole payload is a single WeddingRoomWholeInfo; m_RoomInfo is created with the
		/// message, so its guest list belongs to this instance.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_RoomInfo.DoDecode(DataIn);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterWeddingRoomSuc();
		}

	}

	public class GameMsg_S2C_EnterWeddingRoomFail : GameMsgBase {

		public byte m_ErrorType;
		public string m_strError = string.Empty;
		
		public GameMsg_S2C_EnterWeddingRoomFail() : base(GameMsgType.MSG_S2C_EnterWeddingRoomFail)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterWeddingRoomFail();
		}
	}

	public class GameMsg_C2S_RequestEnterMyOwnWeddingRoom : GameMsgBase {
		
		public GameMsg_C2S_RequestEnterMyOwnWeddingRoom() : base(GameMsgType.MSG_C2S_RequestEnterMyOwnWeddingRoom)
		{
		}

		/// <summary>
		/// Writes nothing, so only the message type reaches the server.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail : GameMsgBase {

		public byte m_ErrorType;
		public string m_strError = string.Empty;
		
		public GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail() : base(GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail();
		}
	}

	public class GameMsg_S2C_BlessingNotify : GameMsgBase {

		public string m_FirstPeople = string.Empty;
		public string m_SecondPeople = string.Empty;
		public int m_line;
		
		public GameMsg_S2C_BlessingNotify() : base(GameMsgType.MSG_S2C_BlessingNotify)
		{
		}

		/// <summary>
		/// Two strings and an int, read in that order.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_FirstPeople = DataIn.GetPerfixString();
			m_SecondPeople = DataIn.GetPerfixString();
			m_line = DataIn.GetInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BlessingNotify();
		}
	}

	public class GameMsg_C2S_GetBlessingRankList : GameMsgBase {

		/// <summary>
		/// Defaults to page 1, while m_everyPageCount is sent as 0 unless the caller sets it.
		/// </summary>
		public ushort m_pageIndex = 1;
		public ushort m_everyPageCount;
		
		public GameMsg_C2S_GetBlessingRankList() : base(GameMsgType.MSG_C2S_GetBlessingRankList)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_pageIndex);
			DataOut.PutUShort(m_everyPageCount);
			return true;
		}
	}

	public class GameMsg_S2C_GetBlessingRankListResult : GameMsgBase {

		public ushort m_pageIndex = 1;
		public ushort m_nTotalCount;
		public List<BlessingRankItemInfo> m_RankInfoList = new List<BlessingRankItemInfo>();
		
		public GameMsg_S2C_GetBlessingRankListResult() : base(GameMsgType.MSG_S2C_GetBlessingRankListResult)
		{
		}

		/// <summary>
		/// Uses the same three-ushort prefix as the room list: page, total and the count of rank
		/// rows that follow.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_pageIndex = DataIn.GetUShort();
			m_nTotalCount = DataIn.GetUShort();
			ushort nCount = DataIn.GetUShort();
			for (int i = 0; i < nCount; ++i) {
				BlessingRankItemInfo info = new BlessingRankItemInfo();
				info.DoDecode(DataIn);
				m_RankInfoList.Add(info);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetBlessingRankListResult();
		}
	}

	public class GameMsg_C2S_GetWeddingRecordList : GameMsgBase {
		
		public GameMsg_C2S_GetWeddingRecordList() : base(GameMsgType.MSG_C2S_GetWeddingRecordList)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetWeddingRecordListResult : GameMsgBase {
		
		public List<WeddingStatusItemInfo> m_WeddingInfoList = new List<WeddingStatusItemInfo>();
		
		public GameMsg_S2C_GetWeddingRecordListResult() : base(GameMsgType.MSG_S2C_GetWeddingRecordListResult)
		{
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Unlike the other lists, this count is a signed int; zero or a negative count reads
			// no entries.
			int nCount = DataIn.GetInt();
			for (int i = 0; i < nCount; ++i) {
				WeddingStatusItemInfo info = new WeddingStatusItemInfo();
				info.DoDecode(DataIn);
				m_WeddingInfoList.Add(info);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetWeddingRecordListResult();
		}

	}

	public class GameMsg_C2S_GetCoupleInfo : GameMsgBase {

		public uint coupleID;
		
		public GameMsg_C2S_GetCoupleInfo() : base(GameMsgType.MSG_C2S_GetCoupleInfo)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(coupleID);
			return true;
		}
	}
	
	public class GameMsg_S2C_GetCoupleInfoResult : GameMsgBase {

		public WeddingBlessCardInfo m_BlessCardInfo = new WeddingBlessCardInfo();
		
		public GameMsg_S2C_GetCoupleInfoResult() : base(GameMsgType.MSG_S2C_GetCoupleInfoResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The whole payload is one WeddingBlessCardInfo.
			m_BlessCardInfo.DoDecode(DataIn);
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetCoupleInfoResult();
		}
	}

	public class GameMsg_C2S_GetBlessingValue : GameMsgBase {

		public uint coupleID;
		
		public GameMsg_C2S_GetBlessingValue() : base(GameMsgType.MSG_C2S_GetBlessingValue)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(coupleID);
			return true;
		}
		
	}

	public class GameMsg_S2C_GetBlessingValueResult : GameMsgBase {

		public int m_nBlessingValue;
		public ushort m_nCurrentLine;
		public string m_nCurrentLineName;
		
		public GameMsg_S2C_GetBlessingValueResult() : base(GameMsgType.MSG_S2C_GetBlessingValueResult)
		{
		}
	
		/// <summary>
		/// Reads an int blessing value, a ushort line number and a string line name.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nBlessingValue = DataIn.GetInt();
			m_nCurrentLine = DataIn.GetUShort();
			m_nCurrentLineName = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetBlessingValueResult();
		}
	}

	public class GameMsg_C2S_BlessingPair : GameMsgBase {

		public uint coupleID;
		
		public GameMsg_C2S_BlessingPair() : base(GameMsgType.MSG_C2S_BlessingPair)
		{
		}

		/// <summary>
		/// Sends only the couple id; the matching success message, GameMsg_S2C_BlessingPairSuc, has
		/// no body.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(coupleID);
			return true;
		}
	}

	public class GameMsg_S2C_BlessingPairSuc : GameMsgBase {

		public GameMsg_S2C_BlessingPairSuc() : base(GameMsgType.MSG_S2C_BlessingPairSuc)
		{
		}

		/// <summary>
		/// There is no payload, so nothing is read and decoding always succeeds.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BlessingPairSuc();
		}
	}

	public class GameMsg_C2S_MoneyBlessingPair : GameMsgBase {

		public uint m_nCoupleID;
		public uint m_nRedEnvelopeValue;

		public GameMsg_C2S_MoneyBlessingPair() : base(GameMsgType.MSG_C2S_MoneyBlessingPair)
		{
		}
		
		/// <summary>
		/// Sends the couple id and then the red envelope amount, both as uint.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nCoupleID);
			DataOut.PutUInt(m_nRedEnvelopeValue);
			return true;
		}
		
	}

	public class GameMsg_S2C_MoneyBlessingPairSuc : GameMsgBase {
		
		public GameMsg_S2C_MoneyBlessingPairSuc() : base(GameMsgType.MSG_S2C_MoneyBlessingPairSuc)
		{
		}
		
		/// <summary>
		/// There is no payload; the message type alone signals success.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_MoneyBlessingPairSuc();
		}
	}

	public class GameMsg_S2C_BlessingError : GameMsgBase {

		public string m_errorCode = string.Empty;
		
		public GameMsg_S2C_BlessingError() : base(GameMsgType.MSG_S2C_BlessingError)
		{
		}

		/// <summary>
		/// The error arrives as a string, not as a numeric code.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_errorCode = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BlessingError();
		}
	}

	public class GameMsg_C2S_GetPersonInfo : GameMsgBase {

		public uint m_RoleID;
		
		public GameMsg_C2S_GetPersonInfo() : base(GameMsgType.MSG_C2S_GetPersonInfo)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_RoleID);
			return true;
		}
	}

	public class GameMsg_S2C_GetPersonInfoResult : GameMsgBase {

		public PersonInfo personInfo = new PersonInfo();
		
		public GameMsg_S2C_GetPersonInfoResult() : base(GameMsgType.MSG_S2C_GetPersonInfoResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Delegates to PersonInfo, whose pet flag decides whether pet and skill data follow.
			personInfo.DoDecode(DataIn);
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetPersonInfoResult();
		}
	}

	public class GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo : GameMsgBase {

		public uint m_PairID;
		
		public GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo() : base(GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo)
		{
		}

		/// <summary>
		/// Sends the pair id as a single uint.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_PairID);
			return true;
		}
	}
}
