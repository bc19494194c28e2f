/*
 * Decodes dance-group payloads. These are a room description with a count-prefixed dancer list,
 * ceremony room state with its players, and small records for rookies, ceremony logs, praise
 * counts and challenge storeys. Each class reads its fields directly from a shared NetReadBuffer,
 * decoding nested lists entry by entry in place, so the order of reads is fixed by the wire
 * layout. CeremonyPlayerShowInfo extends the base player record and reads its extra fields only
 * when the player type is nonzero. GetBriefAttr then turns a decoded player into a BriefAttr.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Currency;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Network.DanceGroup
{
    public class BigMamaRoomInfo
    {
		/// <summary>
		/// Initial values such as room type and host flag hold only until DoDecode overwrites them.
		/// </summary>
		public byte m_nRoomType = 5;
        public byte m_nSceneID;
        public Int16 m_nSongID;
        public byte m_nMode;
        public byte m_nLevel;
        public byte m_nSelfRoomType;
        public byte m_nDanceModeType;
		public bool m_bIsHost = true;

        public List<RoomPlayerInfo> m_ListDancer = new List<RoomPlayerInfo>();
        
        public BigMamaRoomInfo()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nRoomType = DataIn.GetByte();
			m_nSceneID = DataIn.GetByte();
            m_nSongID = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nSelfRoomType = DataIn.GetByte();
            m_nDanceModeType = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            // Dancers follow as a ushort count plus one record each, decoded through
            // RoomPlayerInfo.doDecode_Challenge. The list is appended to, not cleared.
            ushort DancerCount = DataIn.GetUShort();
            for(int i = 0; i < DancerCount; ++i)
            {
                RoomPlayerInfo tempInfo = new RoomPlayerInfo();
                tempInfo.doDecode_Challenge(DataIn);
                m_ListDancer.Add(tempInfo);
            }
        }
    }

    public class CeremonyPlayerBaseInfo
    {		
		public uint m_nPlayerID;		
        public string m_strPlayerName = string.Empty;
		public byte m_nPlayerSex;		
		public bool m_bIsVIP;		
		public ushort m_nVIPLevel;
		public byte m_nDanceGroupPos;
		public byte m_nDanceGroupProperty;	
		public byte m_nPlayerType;
		public Int32 m_nRookieIndex;

        public CeremonyPlayerBaseInfo()
        {
        }

        /// <summary>
        /// Virtual so that CeremonyRoomInfo, calling DoDecode on a CeremonyPlayerShowInfo, gets the
        /// longer layout. m_nPlayerType, read just before the rookie index, decides whether the
        /// derived part follows.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
			m_nPlayerID = DataIn.GetUInt();
			m_strPlayerName = DataIn.GetPerfixString();
			m_nPlayerSex = DataIn.GetByte();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();			
			m_nDanceGroupPos = DataIn.GetByte();
			m_nDanceGroupProperty = DataIn.GetByte();
			m_nPlayerType = DataIn.GetByte();
			m_nRookieIndex = DataIn.GetInt();
        }
    }
    //--------------------------------------------------------    
    public class CeremonyPlayerShowInfo : CeremonyPlayerBaseInfo
    {        
		public ushort m_nDanceGroupBadgeId;
		public ushort m_nDanceGroupEffectId;		
        public string m_strDanceGroupName = string.Empty;		
		public byte m_nMoveType;
		public float m_fOrient;
		public float m_fPosX;
		public float m_fPosY;
		public float m_fPosZ;		
		public byte m_nPlayerSkin;
		public ushort m_nTransformId;
		public NetReadBuffer m_ItemPacket;
		public NetReadBuffer m_GenePacket;
		public PlayerPet m_PlayerPet;
		public List<MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();
		public uint m_nCurVehicleID;		
		public uint m_nCurVehicleOwnerID;		
		public int m_nCurVehiclePos;

		public object m_Player;

		
        public CeremonyPlayerShowInfo()
        {
        }

        /// <summary>
        /// The base fields are read first because m_nPlayerType, which they set, determines whether
        /// the rest of the record is present.
        /// </summary>
        public override void DoDecode(NetReadBuffer DataIn)
        {
            base.DoDecode(DataIn);

			// A player type of 0 ends the record after the base fields, leaving badge, position,
			// packets, pet, medals and vehicle at their defaults. Any other value reads all of
			// them.
			if(m_nPlayerType != 0)
			{
				m_nDanceGroupBadgeId = DataIn.GetUShort();
				m_nDanceGroupEffectId = DataIn.GetUShort();				
				m_strDanceGroupName = DataIn.GetPerfixString();
				m_nMoveType = DataIn.GetByte();
				m_fOrient = DataIn.GetFloat();
				m_fPosX = DataIn.GetFloat();
				m_fPosY = DataIn.GetFloat();
				m_fPosZ = DataIn.GetFloat();				
				m_nPlayerSkin = DataIn.GetByte();	
				m_nTransformId = DataIn.GetUShort();
				
				// A null block leaves m_ItemPacket null; the gene block after it gets the same
				// check.
				Byte[] tempPacket = DataIn.GetFixLenBytes();
				
				if( tempPacket != null )
				{
					m_ItemPacket = new NetReadBuffer( tempPacket );
                }

				tempPacket = DataIn.GetFixLenBytes();
				
				if( tempPacket != null )
				{
					m_GenePacket = new NetReadBuffer( tempPacket );
                }

				// A bool says whether pet data follows. When it is false, m_PlayerPet stays null
				// and no pet bytes are consumed.
				bool bValid = DataIn.GetBool();
				if( bValid )
				{
					m_PlayerPet = new PlayerPet();
					m_PlayerPet.DoDecode( DataIn );
				}

				// Medals come as a ushort count, then one MedalDisplayInfo record each, appended
				// to m_listMedalInfo.
				ushort MedalInfoList = DataIn.GetUShort();
				for(int j = 0; j < MedalInfoList; ++j)
				{
					MedalDisplayInfo tmpSkill = new MedalDisplayInfo();
					tmpSkill.doDecode(DataIn);
					m_listMedalInfo.Add(tmpSkill);
				}
				
				m_nCurVehicleID = DataIn.GetUInt();
				m_nCurVehicleOwnerID = DataIn.GetUInt();
				m_nCurVehiclePos = DataIn.GetInt();
			}
		}

		/// <summary>
		/// Builds a new BriefAttr from the decoded fields on each call. m_bIsBoy is true only when
		/// the sex byte equals Sex_Type.Male.
		/// </summary>
		public BriefAttr GetBriefAttr()
		{
			BriefAttr NpcInfo = new BriefAttr();
			
			NpcInfo.m_nRoleID = m_nPlayerID;
			NpcInfo.m_strRoleName = m_strPlayerName;
			NpcInfo.m_bIsBoy = (m_nPlayerSex == (byte)Sex_Type.Male) ? true : false;
            NpcInfo.m_nSkinColor = m_nPlayerSkin;	
            NpcInfo.m_strDanceGroup = m_strDanceGroupName;
            NpcInfo.m_nDanceGroupPos = m_nDanceGroupPos;
			NpcInfo.m_nBadgeId = (byte)m_nDanceGroupBadgeId;
			NpcInfo.m_nEffectId = (byte)m_nDanceGroupEffectId;
            NpcInfo.m_bIsVIP = m_bIsVIP;
            NpcInfo.m_nVIPLevel = m_nVIPLevel;
			NpcInfo.m_nTransformId = m_nTransformId;
			// The vehicle id is copied only when the player owns the vehicle. For example, player
			// 7 riding owner 9's vehicle gets 0, while the seat position is copied either way.
			if(m_nCurVehicleOwnerID == m_nPlayerID)
			{
				NpcInfo.m_nVehicleID = m_nCurVehicleID;
			}
			else
			{
				NpcInfo.m_nVehicleID = 0;	
			}			
			NpcInfo.m_nVehiclePos = m_nCurVehiclePos;
			
			// Medals are keyed by type, and the first icon for each type wins; later ones are only
			// logged. Types 2, 2, 3 yield keys 2 and 3, with the first type-2 icon.
			for(int i = 0; i < m_listMedalInfo.Count; ++i)
			{
				byte type = (byte)m_listMedalInfo[i].m_nType;
				if(!NpcInfo.m_dicMedals.ContainsKey(type))
				{
					NpcInfo.m_dicMedals.Add(type,m_listMedalInfo[i].m_strIcon);
				}
				else
				{
					UnityEngine.Debug.Log("CeremonyPlayerShowInfo GetBriefAttr, Medal Type has same key: " + type);
				}
			}
			
			return NpcInfo;
		}

    }
//--------------------------------------------------------    
    public class CeremonyRoomInfo
    {
        public byte m_nCeremonyState;
        public float m_nCeremontyCD;

        public List<CeremonyPlayerShowInfo> m_ListCeremonyPlayers = new List<CeremonyPlayerShowInfo>();

        public CeremonyRoomInfo()
        {
        }

        /// <summary>
        /// Each player entry goes through the virtual DoDecode, so entries differ in length by
        /// player type. A misread in one entry shifts every later player.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nCeremonyState = DataIn.GetByte();
            m_nCeremontyCD = DataIn.GetFloat();

			ushort nCount = DataIn.GetUShort();
            for( ushort i = 0; i < nCount; ++i )
            {
				CeremonyPlayerShowInfo TempInfo = new CeremonyPlayerShowInfo();

                TempInfo.DoDecode(DataIn);

                m_ListCeremonyPlayers.Add(TempInfo);
            }
        }
    }
//--------------------------------------------------------        
    public class CeremonyRookieInfo
    {
		public uint m_nRoleID;
      	public Int32 m_nRookieIndex;
		/// <summary>
		/// Decoded as role id, signed rookie index, then the prefixed introduction text.
		/// </summary>
		public string m_strIntruduction = string.Empty;
		
        public CeremonyRookieInfo()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nRoleID = DataIn.GetUInt();
			m_nRookieIndex = DataIn.GetInt();
			m_strIntruduction = DataIn.GetPerfixString();
        }
    }
//--------------------------------------------------------     
    public class CeremonyRecordInfo
    {
		public uint m_nLogID;		
		public uint m_nApplicantID;
        public string m_strApplicantName = string.Empty;
		public bool m_bIsVIP;		
		public ushort m_nVIPLevel;
		
		public uint m_nCeremonyDate;

        public List<CeremonyPraiseGainedInfo> m_ListPraiseInfo = new List<CeremonyPraiseGainedInfo>();

        public CeremonyRecordInfo()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nLogID = DataIn.GetUInt();
			m_nApplicantID = DataIn.GetUInt();
			m_strApplicantName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nCeremonyDate = DataIn.GetUInt();

			// Praise entries follow the log date as a ushort count plus one
			// CeremonyPraiseGainedInfo each.
			ushort nCount = DataIn.GetUShort();
            for( ushort i = 0; i < nCount; ++i )
            {
				CeremonyPraiseGainedInfo TempInfo = new CeremonyPraiseGainedInfo();

                TempInfo.DoDecode(DataIn);

                m_ListPraiseInfo.Add(TempInfo);
            }
        }
    }
//--------------------------------------------------------   
    public class CeremonyPraiseSendInfo
    {
		public uint m_nRoleID;		
        public string m_strRoleName = string.Empty;
		public bool m_bIsVIP;		
		public ushort m_nVIPLevel;
		public Int32 m_nPraiseCount;
		
        public CeremonyPraiseSendInfo()
        {
        }

        /// <summary>
        /// Same layout as CeremonyPraiseGainedInfo: id, name, VIP flag, VIP level, then a signed
        /// praise count.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nPraiseCount = DataIn.GetInt();
        }
    }
//--------------------------------------------------------   
    public class CeremonyPraiseGainedInfo
    {
		public uint m_nRoleID;		
        public string m_strRoleName = string.Empty;
		public bool m_bIsVIP;		
		public ushort m_nVIPLevel;
		public Int32 m_nPraiseCount;
		
        public CeremonyPraiseGainedInfo()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nPraiseCount = DataIn.GetInt();
        }
    }
//--------------------------------------------------------   

    public class ChallengeStoreyBaseInfo
    {
		public Int32 m_nStoreyIndex;
		public byte m_nStoreyState;
        public string m_strStoreyAtlasName = string.Empty;
        public string m_strStoreyIconName = string.Empty;
		
        public ChallengeStoreyBaseInfo()
        {
        }

        /// <summary>
        /// The signed index and the state byte come before the two name strings.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nStoreyIndex = DataIn.GetInt();
			m_nStoreyState = DataIn.GetByte();
			m_strStoreyAtlasName = DataIn.GetPerfixString();
			m_strStoreyIconName = DataIn.GetPerfixString();
        }
    }
}
