/*
 * Holds the client's copy of the player's own dance group as shared static state: group info,
 * member and applicant tables, position titles and authority lists, emblem lock states, activity
 * progress and three days of records. Server data arrives through the Serialize methods and the
 * Update and Remove methods. These overwrite the shared fields in place, rebuild the derived title
 * and authority lists through ArrangePositionTitle and ArrangePositionAuth, and push the group
 * name and position onto the main player. Sorted member views are built on demand by GetMemberList
 * from small sorter classes and cached per list type until any member change drops the cache.
 * ClearDanceGroupCache resets IDs, info objects and tables when the group is left.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.DanceGroup
{
	/// <summary>
	/// All members are static, so every caller shares one copy of this data; the constructor does
	/// nothing and creating instances changes nothing.
	/// </summary>
	public class MyDanceGroupData
	{
		public MyDanceGroupData()
		{

		}

		/// <summary>
		/// Zero means no group. HasDanceGroup reads this value, and both SerializeMyDanceGroup
		/// overloads and both group-info updaters write it.
		/// </summary>
		public static uint m_MyGroupId = 0;

		//我的职位
		public static byte m_MyPosition = 0;

		//我的权限
		public static byte m_MyProperty = 0;

		//我的贡献度
		public static uint m_MyContribution = 0;

		/// <summary>
		/// Updated field by field by the updaters, so references to this object stay current until
		/// ClearDanceGroupCache replaces it with a new instance.
		/// </summary>
		public static MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();

		/// <summary>
		/// Cache of sorted member views, one sorter per MemberListType. GetMemberList fills it on
		/// demand, and it is emptied whenever a member is added, updated or removed.
		/// </summary>
		static Dictionary<MemberListType, IMemberSort> m_dicSortMemberIDList = new Dictionary<MemberListType, IMemberSort>();

		/// <summary>
		/// Role IDs of all members in the order they were added. It is kept in step with the keys
		/// of m_GroupMemberMap and is the unsorted input copied by every sorter.
		/// </summary>
		static List<uint> m_listMemberIDs = new List<uint>();

		//舞团成员信息列表
		public static Dictionary<uint, DanceGroupMember> m_GroupMemberMap = new Dictionary<uint, DanceGroupMember>();
		
		//申请者信息列表
		public static List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
		
		//申请者信息列表
		public static Dictionary<uint, ApplyMemberInfo> m_ApplyMemberMap = new Dictionary<uint, ApplyMemberInfo>();

		//职务称谓列表
		public static List<string> m_PositionTitle = new List<string>();

		//职位权限
		public static List<AuthorityType> m_LeaderAuth = new List<AuthorityType>();

		/// <summary>
		/// Filled only by ArrangePositionAuth, like the other two authority lists; while it is
		/// empty, HasPower answers false for a vice leader.
		/// </summary>
		public static List<AuthorityType> m_ViceLeaderAuth = new List<AuthorityType>();

		public static List<AuthorityType> m_OperaterAuth = new List<AuthorityType>();

		/// <summary>
		/// Maps each emblem lock ID to its lock flag. SerializeDanceGroupTuanhuiLockState replaces
		/// the whole table, and a successful unlock changes one entry at a time.
		/// </summary>
		public static Dictionary<ushort, bool> m_effectLockStateList = new Dictionary<ushort, bool>();

		/// <summary>
		/// Only the star-info reply refills the collections inside this object;
		/// UpdateActivityAllInfo copies just three scalar fields into it.
		/// </summary>
		public static DanceGroupActivityInfo m_activityInfo = new DanceGroupActivityInfo();
		
		/// <summary>
		/// Becomes true once a full record list has been received, even an empty one, and is reset
		/// by ClearDanceGroupCache.
		/// </summary>
		public static bool m_HasRecrods = false;

		/// <summary>
		/// Set only when an activity info reply arrives with error code 0.
		/// </summary>
		public static bool m_HasActivity = false;
		
		/// <summary>
		/// Records for day 1, keyed by record time. The day 2 and day 3 tables below work the same
		/// way, and Dictionary.Add throws if a time repeats within one day.
		/// </summary>
		public static Dictionary<uint, DanceGroupRecordInfo> m_firstDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();
		
		public static Dictionary<uint, DanceGroupRecordInfo> m_secondDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();
		
		public static Dictionary<uint, DanceGroupRecordInfo> m_thirdDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();

		/// <summary>
		/// Read from the stream only when the group ID is non-zero and the valid flag is set, and
		/// it decides whether the rest of the group data is decoded. It is separate from
		/// HasDanceGroup, which looks only at the ID.
		/// </summary>
		public static bool m_HasDanceGroup = false;

		public static bool HasDanceGroup
		{
			get
			{
				return ( m_MyGroupId != 0 );
			}
		}

		/// <summary>
		/// Returns the level field of the cached group info.
		/// </summary>
		public static ushort LoadOverMyDanceInfo
		{
			get
			{
				return m_MyGroupInfo.m_nLevel;
			}
		}

		/// <summary>
		/// Returns a sorted snapshot of member role IDs. On the first call for a type, it builds
		/// the sorter, sorts a copy of m_listMemberIDs and caches the sorter. Later calls return
		/// the same list object until a member change clears the cache. An unknown type logs an
		/// error and returns null without caching anything, so callers must handle null. The
		/// returned list is the cached instance, and changing it changes what later callers see.
		/// </summary>
		public static List<uint> GetMemberList(MemberListType memberListType)
		{
			if ( !m_dicSortMemberIDList.ContainsKey( memberListType ) )
			{
				IMemberSort sortSelect = null;

				switch ( memberListType )
				{
					case MemberListType.Normal:
						sortSelect = new MemberListNormalSort();
						break;
					case MemberListType.OffLine:
						sortSelect = new MemberListOfferLineSort();
						break;
					case MemberListType.Score:
						sortSelect = new MemberListSoreSort();
						break;
					default:
						break;
				}

				if ( sortSelect != null )
				{
					// Sorting happens before the sorter is cached, so a cached entry always holds
					// a filled list.
					sortSelect.SortMemberList( m_listMemberIDs );
				}
				else
				{
					Debug.LogError( "MyDanceGroupData GetMemberList, Error Type : " + memberListType );
					return null;
				}
				
				m_dicSortMemberIDList.Add( memberListType, sortSelect );
			}

			return m_dicSortMemberIDList[ memberListType ].MemberList;
		}

		/// <summary>
		/// Base sorter that copies the given ID list and sorts the copy with SortFunction, so later
		/// changes to m_listMemberIDs do not reach an existing snapshot. Its own comparer returns 0
		/// for every pair, and List.Sort is not stable, so the base class alone gives no defined
		/// order.
		/// </summary>
		private class IMemberSort
		{
			protected List<uint> m_MemberList = null;

			public IMemberSort()
			{

			}

			//排序回调
			protected virtual int SortFunction( uint nRoleID1, uint nRoleID2 )
			{
				return 0;
			}

			//对ID排序
			public virtual void SortMemberList( List<uint> listMemberIDs )
			{
				//排序后结果
				m_MemberList = new List<uint>( listMemberIDs );

				m_MemberList.Sort( SortFunction );
			}

			public List<uint> MemberList
			{
				get		{ return m_MemberList; }
			}
		}

		/// <summary>
		/// Orders by last offline time, largest first. Online members count as time 0, so they come
		/// after everyone who is offline, and ties go to the larger role ID. Example: offline at
		/// 500, offline at 300 and one online member sort as 500, 300, online.
		/// </summary>
		class MemberListOfferLineSort : IMemberSort
		{
			public MemberListOfferLineSort()
			{

			}

			protected override int SortFunction( uint nRoleID1, uint nRoleID2 )
			{
				DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
				DanceGroupMember y = GetMemberInfoByID( nRoleID2 );

				if ( x == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
					// A member missing from m_GroupMemberMap makes the comparison return -1
					// whichever side it is on; the other sorters below handle a missing member the
					// same way.
					return -1;
				}

				if ( y == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
					return -1;
				}

				int n = MemberListSort_CompareOffLineTime( x, y );

				if ( n == 0 )
				{
					n = MemberListSort_CompareMemberID( x, y );
				}

				return n;
			}
		}

		/// <summary>
		/// Orders by total contribution from lowest to highest, by passing false to
		/// MemberListSort_CompareScore, then by the larger role ID. Example: IDs 7, 3 and 9 with
		/// totals 80, 50 and 50 sort as 9, 3, 7.
		/// </summary>
		class MemberListSoreSort : IMemberSort
		{
			public MemberListSoreSort()
			{

			}

			protected override int SortFunction( uint nRoleID1, uint nRoleID2 )
			{
				DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
				DanceGroupMember y = GetMemberInfoByID( nRoleID2 );

				if ( x == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
					return -1;
				}

				if ( y == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
					return -1;
				}

				int n = MemberListSort_CompareScore( x, y, false );

				if ( n == 0 )
				{
					n = MemberListSort_CompareMemberID( x, y );
				}

				return n;
			}
		}

		/// <summary>
		/// Splits members into online and offline by m_nState, sorts each part with the same
		/// comparer and puts the online part first. IDs with no entry in m_GroupMemberMap are
		/// logged and left out, so the result can be shorter than m_listMemberIDs.
		/// </summary>
		class MemberListNormalSort : IMemberSort
		{
			public MemberListNormalSort()
			{

			}

			public override void SortMemberList( List<uint> listMemberIDs )
			{
				List<uint> listOnlineID = new List<uint>();
				List<uint> listOfflineID = new List<uint>();

				for ( int i = 0; i < listMemberIDs.Count; i++ )
				{
					DanceGroupMember mem = GetMemberInfoByID( listMemberIDs[ i ] );
					if ( mem == null )
					{
						Debug.LogError( "MemberListNormalSort SortMemberList ,memberInfo can not be null. ID : " + listMemberIDs[ i ] );
					}
					else
					{
						if ( mem.m_nState == (byte)DanceGroupMemberState.OnLine )
						{
							listOnlineID.Add( listMemberIDs[ i ] );
						}
						else
						{
							listOfflineID.Add( listMemberIDs[ i ] );
						}
					}
				}

				listOnlineID.Sort( SortFunction );
				listOfflineID.Sort( SortFunction );

				// A new list is built here because this override does not call the base
				// SortMemberList, which would otherwise create it.
				m_MemberList = new List<uint>();
				m_MemberList.AddRange( listOnlineID );
				m_MemberList.AddRange( listOfflineID );
			}

			/// <summary>
			/// Compares by higher position, then higher level, then larger offline time, then
			/// higher total contribution, then larger role ID. Example: two online members with
			/// position 3 and levels 20 and 15 put level 20 first. If their levels matched, both
			/// offline times would count as 0, so the higher contribution would decide.
			/// </summary>
			protected override int SortFunction( uint nRoleID1, uint nRoleID2 )
			{
				DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
				DanceGroupMember y = GetMemberInfoByID( nRoleID2 );

				if ( x == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
					return -1;
				}

				if ( y == null )
				{
					Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
					return -1;
				}

				int n = MemberListSort_ComparePosition( x , y );

				if ( n == 0 )
				{
					n = MemberListSort_CompareLevel( x , y );

					if ( n == 0 )
					{
						n = MemberListSort_CompareOffLineTime( x , y );

						if ( n == 0 )
						{
							n = MemberListSort_CompareScore( x , y , true );

							if ( n == 0 )
							{
								n = MemberListSort_CompareMemberID( x , y );
							}
						}
					}
				}
				return n;
			}
		}

		/// <summary>
		/// Returns -1 when x has the higher value, so higher positions sort first. The level,
		/// offline-time and role-ID helpers below follow the same descending pattern.
		/// </summary>
		private static int MemberListSort_ComparePosition( DanceGroupMember x , DanceGroupMember y )
		{
			if ( x.m_nPosition > y.m_nPosition )
			{
				return -1;
			}
			else if ( x.m_nPosition < y.m_nPosition )
			{
				return 1;
			}

			return 0;
		}

		private static int MemberListSort_CompareLevel( DanceGroupMember x , DanceGroupMember y )
		{
			if ( x.m_nLevel > y.m_nLevel )
			{
				return -1;
			}
			else if ( x.m_nLevel < y.m_nLevel )
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Because online members count as offline time 0, two online members always tie here, and
		/// the later keys decide their order.
		/// </summary>
		private static int MemberListSort_CompareOffLineTime( DanceGroupMember x , DanceGroupMember y )
		{
			uint xOffLineTime = x.m_nLastOffLineTime;
			uint yOffLineTime = y.m_nLastOffLineTime;

			//在线玩家离线时间设为0
			if ( x.m_nState == (byte)DanceGroupMemberState.OnLine )
			{
				xOffLineTime = 0;
			}
			if ( y.m_nState == (byte)DanceGroupMemberState.OnLine )
			{
				yOffLineTime = 0;
			}

			if ( xOffLineTime > yOffLineTime )
			{
				return -1;
			}
			else if ( xOffLineTime < yOffLineTime )
			{
				return 1;
			}

			return 0;
		}

		//roleID越大注册时间越晚
		private static int MemberListSort_CompareMemberID( DanceGroupMember x , DanceGroupMember y )
		{
			if ( x.m_nRoleId > y.m_nRoleId )
			{
				return -1;
			}
			else if ( x.m_nRoleId < y.m_nRoleId )
			{
				return 1;
			}

			return 0;
		}

		//贡献度排序 从高到低
		private static int MemberListSort_CompareScore( DanceGroupMember x , DanceGroupMember y , bool IsDsc )
		{
			// With IsDsc true, the higher total sorts first. With false, the two totals are
			// swapped before comparing, which reverses the order. Example: x = 50, y = 80 and
			// IsDsc false compares 80 against 50 and returns -1, so x comes first.
			uint nXScore = 0;
			uint nYscore = 0 ;
			if ( IsDsc )
			{
				nXScore = x.m_nTotalContibution;
				nYscore = y.m_nTotalContibution;
			}
			else
			{
				nYscore = x.m_nTotalContibution;
				nXScore = y.m_nTotalContibution;
			}

			if ( nXScore > nYscore )
			{
				return -1;
			}
			else if ( nXScore < nYscore )
			{
				return 1;
			}

			return 0 ;
		}

		//序列化舞团全部数据
		public static void SerializeMyDanceGroup( NetReadBuffer DataIn )
		{
			// Reads the stream in a fixed order that must match the sender: group ID, valid flag,
			// then (if both pass) a has-group flag, then (if that is set) the full group info, the
			// applicant count with its entries, and the member count with its entries. Existing
			// applicants and members are not cleared first. Each decoded entry is merged through
			// UpdateApplyInfo or UpdateMemberInfo.
			m_MyGroupId = DataIn.GetUInt();

			bool isvaild       = DataIn.GetBool();
			if ( m_MyGroupId != 0 && isvaild )
			{
				m_HasDanceGroup = DataIn.GetBool();
				if ( m_HasDanceGroup )
				{
					m_MyGroupInfo.doDecodeAll( DataIn );

					ushort applyCut = DataIn.GetUShort();
					for ( int i = 0 ; i < applyCut ; ++i )
					{
						ApplyMemberInfo applyInfo = new ApplyMemberInfo();
						applyInfo.doDecode( DataIn );
						UpdateApplyInfo( applyInfo );
					}

					ushort memberCount = DataIn.GetUShort();
					for ( int i = 0 ; i < memberCount ; ++i )
					{
						DanceGroupMember member = new DanceGroupMember();
						member.doDecode( DataIn );
						UpdateMemberInfo( member );
					}
					//有公告
					if ( string.IsNullOrEmpty( m_MyGroupInfo.m_strAnnouncement ) == false )
					{
						ChatData.AddChatHint( SystemTips.GetTipsContent( "Chat_DanceAnnouncement" ) , ChatChannel.SCR_CHAT_DANCE_GROUP , m_MyGroupInfo.m_strAnnouncement , (byte)ChatMsgSource.CHAT_SYSTEM );
					}
				}
			}

			// Authority and titles are rebuilt even when no group was decoded, so HasPower and
			// GetPositionTitle have filled lists after this call.
			ArrangePositionAuth();

			ArrangePositionTitle();

			//更新自己身上的舞团信息
			PlayerBase p = CommonLogicData.MainPlayer;
			// Sets the group name and position on the main player and, if it has a title display,
			// on that too. Badge and effect IDs are taken from the player's own attributes here,
			// not from the group info.
			if ( p != null )
			{
				p.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
				p.RoleAttr.DanceGroupPos = m_MyPosition;
				if ( p.RoleTitle != null )
				{
					p.RoleTitle.SetDanceGroup( m_MyGroupInfo.m_strGroupName , m_MyPosition , p.RoleAttr.BadgeId , p.RoleAttr.EffectId );
				}
			}
			else
			{
				Debug.LogError( "MyDanceGroupData SerializeMyDanceGroup, PlayerBase can not be null." );
			}
		}

		//序列化舞团全部数据
		public static void SerializeMyDanceGroup( GameMsg_S2C_DanceGroupInfo msg )
		{
			// Same merge as the stream overload, but from a message that is already decoded. Group
			// fields go through UpdateGroupAllInfo, which also rebuilds authority and titles and
			// posts the announcement, and activity fields go through UpdateActivityAllInfo. When
			// the ID is zero or the message is marked invalid, only m_MyGroupId changes.
			m_MyGroupId = msg.m_nGroupID;

			bool isvaild       = msg.m_bIsValid;
			if ( m_MyGroupId != 0 && isvaild )
			{
				UpdateGroupAllInfo( msg.m_MyGroupInfo );

				int nApplicantCount = msg.m_ApplyMemberList.Count;
				for( int i = 0 ; i < nApplicantCount ; ++i )
				{
					UpdateApplyInfo( msg.m_ApplyMemberList[ i ] );
				}

				int memberCount = msg.m_DanceGroupMemberList.Count;
				for ( int i = 0 ; i < memberCount; ++i )
				{
					UpdateMemberInfo( msg.m_DanceGroupMemberList[ i ] );
				}

				UpdateActivityAllInfo( msg.m_DGActivityInfo );

				ArrangePositionTitle();

				//更新自己身上的舞团信息
				PlayerBase p = CommonLogicData.MainPlayer;
				if ( p != null )
				{
					p.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
					p.RoleAttr.DanceGroupPos = m_MyPosition;
					if ( p.RoleTitle != null )
					{
						p.RoleTitle.SetDanceGroup( m_MyGroupInfo.m_strGroupName , m_MyPosition , p.RoleAttr.BadgeId , p.RoleAttr.EffectId );
					}
				}
				else
				{
					Debug.LogError( "MyDanceGroupData SerializeMyDanceGroup, PlayerBase can not be null." );
				}
			}
		}

		//舞团团委名称图层锁定信息返回
		public static void SerializeDanceGroupTuanhuiLockState( GameMsgBase msg )
		{
			// Rebuilds the lock table from two parallel lists in the reply, pairing IDs and states
			// by index. m_stateList must be at least as long as m_idList, and a repeated ID makes
			// Dictionary.Add throw.
			GameMsg_S2C_SelectDanceGroupTuanhuiResult returnMsg = (GameMsg_S2C_SelectDanceGroupTuanhuiResult)msg;
			m_effectLockStateList.Clear();
			for( ushort i = 0; i < returnMsg.m_idList.Count; i++ )
			{
				m_effectLockStateList.Add( returnMsg.m_idList[ i ], returnMsg.m_stateList[ i ] );
			}
		}

		//解锁舞团团委名称返回
		public static void SerializeDanceGroupTuanhuiUnlock( GameMsgBase msg )
		{
			// Only on success, and only for an ID already in the table, the entry is set back to
			// false. Unknown IDs are ignored, so an unlock reply never adds entries.
			GameMsg_S2C_UnlockDanceGroupTuanhuiResult returnMsg = (GameMsg_S2C_UnlockDanceGroupTuanhuiResult)msg;
						
			if ( returnMsg.m_nErrorCode == (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_Success )
			{
				if (m_effectLockStateList.ContainsKey( returnMsg.m_nLockId ) )
				{
					m_effectLockStateList.Remove( returnMsg.m_nLockId );
						m_effectLockStateList.Add( returnMsg.m_nLockId, false );
				}
			}
		}

		/// <summary>
		/// On error code 0, this marks activity data as present, empties the four collections in
		/// m_activityInfo and refills them from the reply through ObjToObj. Any other code leaves
		/// everything unchanged, including m_HasActivity.
		/// </summary>
		public static void SerializeDanceGroupActivityInfo( GameMsgBase msg )
		{
			GameMsg_S2C_DanceGroupActivityStarGetInfoResult returnMsg = ( GameMsg_S2C_DanceGroupActivityStarGetInfoResult )msg;
			if ( returnMsg.m_nErrorCode == 0 )
			{
						m_HasActivity = true;
				if ( m_activityInfo != null )
				{
					// The collections must be emptied first because ObjToObj fills them with Add,
					// which throws on keys left over from an earlier reply.
					m_activityInfo.m_starBaseInfoList.Clear();
					m_activityInfo.m_packetRewardList.Clear();
					m_activityInfo.m_openPacketList.Clear();
					m_activityInfo.m_rewardList.Clear();

					ObjToObj( ref returnMsg.m_activityInfo , ref m_activityInfo );
				}
			}
		}

		/// <summary>
		/// Copies the scalar fields and appends collection contents from inInfo to outInfo. Star
		/// entries are rebuilt as new objects and keyed by their own star level, not by the source
		/// key. Packet rewards keep their keys, and the open-packet and reward lists are appended
		/// in order. Neither ref variable is reassigned; only the objects they point to are
		/// written.
		/// </summary>
		private static void ObjToObj( ref DanceGroupActivityInfo inInfo , ref DanceGroupActivityInfo outInfo )
		{
			outInfo.m_nPacketDay = inInfo.m_nPacketDay;
			outInfo.m_nStarLevel = inInfo.m_nStarLevel;
			outInfo.m_nCurrentPowerValue = inInfo.m_nCurrentPowerValue;
			outInfo.m_nNormalCount = inInfo.m_nNormalCount;
			outInfo.m_nTotalNormalCount = inInfo.m_nTotalNormalCount;
			outInfo.m_nMoneyCount = inInfo.m_nMoneyCount;
			outInfo.m_nTotalMoneyCount = inInfo.m_nTotalMoneyCount;
			outInfo.m_nMoneyNum = inInfo.m_nMoneyNum;
			outInfo.m_nMCoinCount = inInfo.m_nMCoinCount;
			outInfo.m_nTotalMCoinCount = inInfo.m_nTotalMCoinCount;
			outInfo.m_nMCoinNum = inInfo.m_nMCoinNum;
			outInfo.m_strRuleContent = inInfo.m_strRuleContent;

			foreach( ushort key in inInfo.m_starBaseInfoList.Keys )
			{
				if ( inInfo.m_starBaseInfoList.ContainsKey( key ) )
				{
					DanceGroupActivityStarBaseInfo info = new DanceGroupActivityStarBaseInfo();
					info.m_nStarLevel = inInfo.m_starBaseInfoList[ key ].m_nStarLevel;
					info.m_nProgressValue = inInfo.m_starBaseInfoList[ key ].m_nProgressValue;
					info.m_conLow = inInfo.m_starBaseInfoList[ key ].m_conLow;
					info.m_conMid = inInfo.m_starBaseInfoList[ key ].m_conMid;
					info.m_conHigh = inInfo.m_starBaseInfoList[ key ].m_conHigh;
					info.m_strName = inInfo.m_starBaseInfoList[ key ].m_strName;

					outInfo.m_starBaseInfoList.Add( info.m_nStarLevel , info );
				}
			}

			foreach( ushort key in inInfo.m_packetRewardList.Keys )
			{
				if ( inInfo.m_packetRewardList.ContainsKey( key ) )
				{

					outInfo.m_packetRewardList.Add( key , inInfo.m_packetRewardList[ key ] );
				}
			}

			ushort openCount = (ushort)inInfo.m_openPacketList.Count;
			for ( ushort i = 0 ; i < openCount ; ++i )
			{
				outInfo.m_openPacketList.Add( inInfo.m_openPacketList[ i ] );
			}

			ushort rewardCount = (ushort)inInfo.m_rewardList.Count;
			for ( ushort i = 0 ; i < rewardCount ; ++i )
			{
				outInfo.m_rewardList.Add( inInfo.m_rewardList[ i ] );
			}
		}

		/// <summary>
		/// Applies a successful power add. Star level and power come from the reply, while the use
		/// counter for the chosen type is raised by one locally instead of being read back from the
		/// server.
		/// </summary>
		public static void SerializeDanceGroupActivityAddPower( GameMsgBase msg )
		{
			GameMg_S2C_DanceGroupActivityAddPowerResult returnMsg = ( GameMg_S2C_DanceGroupActivityAddPowerResult )msg;
			if ( m_activityInfo != null && returnMsg.m_nErrorCode == 0 )
			{
				m_activityInfo.m_nStarLevel = returnMsg.m_nStarLevel;
				m_activityInfo.m_nCurrentPowerValue = returnMsg.m_nCurrentPowerValue;

				// Types Normal, Money and MCoin each bump their own use counter. Any other type only
				// updates star level and power.
				if( returnMsg.m_nType == (ushort)DanceGroupAddPowerType.Normal )
				{
						m_activityInfo.m_nNormalCount ++;
				}
				else if ( returnMsg.m_nType == (ushort)DanceGroupAddPowerType.Money )
				{
						m_activityInfo.m_nMoneyCount ++;
				}
				else if ( returnMsg.m_nType == (ushort)DanceGroupAddPowerType.MCoin )
				{
						m_activityInfo.m_nMCoinCount ++;
				}
			}
		}

		/// <summary>
		/// Replaces all three days of records from a full list. Each entry is copied into a new
		/// record and filed by m_nDay into the day 1, 2 or 3 table, keyed by record time; other day
		/// values are dropped. Example: a record with day 2 and time 1000 ends up in
		/// m_secondDayRecords[1000].
		/// </summary>
		public static void SerializeDanceGroupRecords( List<DanceGroupRecordInfo> infoList )
		{
			m_HasRecrods = true;
			m_firstDayRecords.Clear();
			m_secondDayRecords.Clear();
			m_thirdDayRecords.Clear();

			ushort recordCount = (ushort)infoList.Count;
			for ( ushort i = 0 ; i < recordCount ; ++i )
			{
				DanceGroupRecordInfo info = new DanceGroupRecordInfo();

				info.m_nGroupId = infoList[i].m_nGroupId;
				info.m_nRecordTime = infoList[i].m_nRecordTime;
				info.m_nRoleId = infoList[i].m_nRoleId;
				info.m_strContent = infoList[i].m_strContent;
				info.m_nDay = infoList[i].m_nDay;


				switch( infoList[i].m_nDay )
				{
				case 1:
					m_firstDayRecords.Add( info.m_nRecordTime , info );
					break;
				case 2:
					m_secondDayRecords.Add( info.m_nRecordTime , info );
					break;
				case 3:
					m_thirdDayRecords.Add( info.m_nRecordTime , info );
					break;
				}
			}
		}

		/// <summary>
		/// Files one pushed record by the same day rules as SerializeDanceGroupRecords, without
		/// clearing anything. A record whose time already exists in its day table makes
		/// Dictionary.Add throw.
		/// </summary>
		public static void AddRecord( GameMsgBase msg )
		{
			GameMsg_S2C_DanceGroupAddRecrodsNotify returnMsg = ( GameMsg_S2C_DanceGroupAddRecrodsNotify )msg;

			DanceGroupRecordInfo info = new DanceGroupRecordInfo();

			info.m_nDay = returnMsg.m_recordInfo.m_nDay;
			info.m_nGroupId = returnMsg.m_recordInfo.m_nGroupId;
			info.m_nRecordTime = returnMsg.m_recordInfo.m_nRecordTime;
			info.m_nRoleId = returnMsg.m_recordInfo.m_nRoleId;
			info.m_strContent = returnMsg.m_recordInfo.m_strContent;

			switch( info.m_nDay )
			{
			case 1:
				m_firstDayRecords.Add( info.m_nRecordTime , info );
				break;
			case 2:
				m_secondDayRecords.Add( info.m_nRecordTime , info );
				break;
			case 3:
				m_thirdDayRecords.Add( info.m_nRecordTime , info );
				break;
			}
		}

		//更新舞团全部数据
		public static void UpdateGroupAllInfo( MyDanceGroupInfo info )
		{
			// Copies every group field from info into the cached object, so existing references to
			// m_MyGroupInfo stay valid. It then takes the group ID from info, rebuilds authority
			// and titles, sets name, badge and effect on the main player, and posts any non-empty
			// announcement to the group chat channel. If either object is null, nothing happens.
			if ( m_MyGroupInfo != null && info != null )
			{
				m_MyGroupInfo.m_nGroupID = info.m_nGroupID;
				m_MyGroupInfo.m_strGroupName = info.m_strGroupName;
				m_MyGroupInfo.m_nLeaderRoleID = info.m_nLeaderRoleID;
				m_MyGroupInfo.m_strLeaderRoleName = info.m_strLeaderRoleName;
				m_MyGroupInfo.m_nLevel = info.m_nLevel;
				m_MyGroupInfo.m_nColor = info.m_nColor;
				m_MyGroupInfo.m_nBadge = info.m_nBadge;
				m_MyGroupInfo.m_nEffect = info.m_nEffect;
				m_MyGroupInfo.m_nResA = info.m_nResA;
				m_MyGroupInfo.m_nResB = info.m_nResB;
				m_MyGroupInfo.m_nResC = info.m_nResC;
				m_MyGroupInfo.m_nResAMax = info.m_nResAMax;
				m_MyGroupInfo.m_nResBMax = info.m_nResBMax;
				m_MyGroupInfo.m_nResCMax = info.m_nResCMax;
				m_MyGroupInfo.m_nHonor = info.m_nHonor;
				m_MyGroupInfo.m_strProfile = info.m_strProfile;
				m_MyGroupInfo.m_strAnnouncement = info.m_strAnnouncement;
				m_MyGroupInfo.m_nCreateTime = info.m_nCreateTime;
				m_MyGroupInfo.m_bCanRequestEnter = info.m_bCanRequestEnter;
				m_MyGroupInfo.m_nLastDismissTime = info.m_nLastDismissTime;
				m_MyGroupInfo.m_nLastCancelDismissTime = info.m_nLastCancelDismissTime;
				m_MyGroupInfo.m_nTitleName1 = info.m_nTitleName1;
				m_MyGroupInfo.m_nTitleName2 = info.m_nTitleName2;
				m_MyGroupInfo.m_nTitleName3 = info.m_nTitleName3;
				m_MyGroupInfo.m_nTitleName4 = info.m_nTitleName4;
				m_MyGroupInfo.m_nTitleName5 = info.m_nTitleName5;
				m_MyGroupInfo.m_nMaxMemberCount = info.m_nMaxMemberCount;
				m_MyGroupInfo.m_nCeremonyCount = info.m_nCeremonyCount;
				m_MyGroupInfo.m_nDanceGroupActiveValue = info.m_nDanceGroupActiveValue;

				m_MyGroupId = info.m_nGroupID;

				ArrangePositionAuth();

				// Must run after the title fields are copied, since it builds the title list from
				// them and writes defaults into any that are empty.
				ArrangePositionTitle();

				//更新自己身上的舞团信息
				PlayerBase p = CommonLogicData.MainPlayer;
				if ( p != null )
				{
					p.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
					// Badge and effect are cast to byte, so a value above 255 keeps only its low
					// eight bits.
					p.RoleAttr.BadgeId = (byte)m_MyGroupInfo.m_nBadge;
					p.RoleAttr.EffectId = (byte)m_MyGroupInfo.m_nEffect;
				}
				else
				{
					Debug.LogError( "MyDanceGroupData UpdateGroupAllInfo, PlayerBase can not be null." );
				}

				//有公告
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_strAnnouncement ) == false )
				{
					ChatData.AddChatHint( SystemTips.GetTipsContent( "Chat_DanceAnnouncement" ) , ChatChannel.SCR_CHAT_DANCE_GROUP , m_MyGroupInfo.m_strAnnouncement , (byte)ChatMsgSource.CHAT_SYSTEM );
				}
			}
		}

		//更新活动资料
		public static void UpdateActivityAllInfo( DanceGroupActivityInfo info )
		{
			// Copies only star level, packet day and current power. The collections and counters
			// in m_activityInfo are left as they are.
			if ( m_activityInfo != null && info != null )
			{
				m_activityInfo.m_nStarLevel = info.m_nStarLevel;
				m_activityInfo.m_nPacketDay = info.m_nPacketDay;
				m_activityInfo.m_nCurrentPowerValue = info.m_nCurrentPowerValue;
			}
		}
		
		//更新舞团部分数据
		public static void UpdateGroupDataInfo( MyDanceGroupInfo info )
		{
			// Same as UpdateGroupAllInfo, except that profile and announcement are left untouched
			// and no announcement is posted, so the chat notice is not repeated.
			if ( m_MyGroupInfo != null && info != null )
			{
					m_MyGroupInfo.m_nGroupID = info.m_nGroupID;
					m_MyGroupInfo.m_strGroupName = info.m_strGroupName;
					m_MyGroupInfo.m_nLeaderRoleID = info.m_nLeaderRoleID;
					m_MyGroupInfo.m_strLeaderRoleName = info.m_strLeaderRoleName;
					m_MyGroupInfo.m_nLevel = info.m_nLevel;
					m_MyGroupInfo.m_nColor = info.m_nColor;
					m_MyGroupInfo.m_nBadge = info.m_nBadge;
					m_MyGroupInfo.m_nEffect = info.m_nEffect;
					m_MyGroupInfo.m_nResA = info.m_nResA;
					m_MyGroupInfo.m_nResB = info.m_nResB;
					m_MyGroupInfo.m_nResC = info.m_nResC;
					m_MyGroupInfo.m_nResAMax = info.m_nResAMax;
					m_MyGroupInfo.m_nResBMax = info.m_nResBMax;
					m_MyGroupInfo.m_nResCMax = info.m_nResCMax;	
					m_MyGroupInfo.m_nHonor = info.m_nHonor;
					m_MyGroupInfo.m_nCreateTime = info.m_nCreateTime;
					m_MyGroupInfo.m_bCanRequestEnter = info.m_bCanRequestEnter;
					m_MyGroupInfo.m_nLastDismissTime = info.m_nLastDismissTime;
					m_MyGroupInfo.m_nLastCancelDismissTime = info.m_nLastCancelDismissTime;
					m_MyGroupInfo.m_nTitleName1 = info.m_nTitleName1;
					m_MyGroupInfo.m_nTitleName2 = info.m_nTitleName2;
					m_MyGroupInfo.m_nTitleName3 = info.m_nTitleName3;
					m_MyGroupInfo.m_nTitleName4 = info.m_nTitleName4;
					m_MyGroupInfo.m_nTitleName5 = info.m_nTitleName5;	
					m_MyGroupInfo.m_nMaxMemberCount = info.m_nMaxMemberCount;	
					m_MyGroupInfo.m_nCeremonyCount = info.m_nCeremonyCount;	
					m_MyGroupInfo.m_nDanceGroupActiveValue = info.m_nDanceGroupActiveValue;	
						
					m_MyGroupId = info.m_nGroupID;

					ArrangePositionAuth();
			
					ArrangePositionTitle();

					//更新自己身上的舞团信息
					PlayerBase p = CommonLogicData.MainPlayer;
					if ( p != null )
					{
						p.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
						p.RoleAttr.BadgeId = (byte)m_MyGroupInfo.m_nBadge;
						p.RoleAttr.EffectId = (byte)m_MyGroupInfo.m_nEffect;
					}
					else
					{
						Debug.LogError( "MyDanceGroupData UpdateGroupDataInfo, PlayerBase can not be null." );
					}
			}
		}

		//更新舞团公告
		public static void UpdateGroupAnnouncement( string newAnnounce )
		{
			// An empty or null announcement is still stored, but it is not posted to chat.
			if ( m_MyGroupInfo != null )
			{
				m_MyGroupInfo.m_strAnnouncement = newAnnounce;
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_strAnnouncement ) == false )
				{
					//在舞团频道弹出公告
					ChatData.AddChatHint( SystemTips.GetTipsContent( "Chat_DanceAnnouncement" ) , ChatChannel.SCR_CHAT_DANCE_GROUP , m_MyGroupInfo.m_strAnnouncement , (byte)ChatMsgSource.CHAT_SYSTEM );
				}
			}
			else
			{
				Debug.Log( "Update Group Announcement Error: m_MyGroupInfo is null" );
			}
		}

		//更新舞团宣言
		public static void UpdateGroupProfile( string newProfile )
		{
			if ( m_MyGroupInfo != null )
			{
				m_MyGroupInfo.m_strProfile = newProfile;
			}
			else
			{
				Debug.Log( "Update Group Profile Error: m_MyGroupInfo is null" );
			}
		}

		//移除舞团
		public static void RemoveGroupInfo()
		{
			// Clears the cache first, then blanks the group name on the main player and removes
			// the group part of its title display.
			ClearDanceGroupCache();

			//更新自己身上的舞团信息
			PlayerBase p = CommonLogicData.MainPlayer;
			if ( p != null )
			{
				p.RoleAttr.DanceGroup = string.Empty;
				if ( p.RoleTitle != null )
				{
					p.RoleTitle.RemoveDanceGroup();
				}
			}
			else
			{
				Debug.LogError( "MyDanceGroupData RemoveGroupInfo, PlayerBase can not be null." );
			}
		}

		//清除缓存
		public static void ClearDanceGroupCache()
		{
			// Resets the IDs, position, property, contribution and the activity and record flags.
			// It also replaces both info objects with new ones and empties the member, applicant,
			// lock and record tables. Position titles and authority lists keep their contents
			// until the next Arrange call.
			m_MyGroupId = 0;
			m_MyPosition = 0;
			m_MyProperty = 0;
			m_MyContribution = 0;
			m_MyGroupInfo = null;
			m_MyGroupInfo = new MyDanceGroupInfo();

			m_activityInfo = null;
			m_activityInfo = new DanceGroupActivityInfo();

			m_HasActivity = false;

			m_HasRecrods = false;

			// ClearMemberList drops the sort cache along with the ID list, so no sorted view from
			// the old group survives.
			ClearMemberList();
			m_ApplyMemberList.Clear();
			m_GroupMemberMap.Clear();
			m_ApplyMemberMap.Clear();
			m_effectLockStateList.Clear();
			m_firstDayRecords.Clear();
			m_secondDayRecords.Clear();
			m_thirdDayRecords.Clear();
		}

		//更改舞团名称
		public static void ChangeGroupName( string newName )
		{
			if ( m_MyGroupInfo != null )
			{
				m_MyGroupInfo.m_strGroupName = newName;
			}
			else
			{
				Debug.Log( "Change Group Name Error: m_MyGroupInfo is null" );
			}
		}

		//更新舞团等级
		public static void UpgradeGroupLevel( ushort newLev , uint newResA , uint newResB , uint newResC )
		{
			// Sets the new level and the three resource caps; current resource amounts are not
			// changed.
			if ( m_MyGroupInfo != null )
			{
				m_MyGroupInfo.m_nLevel = newLev;
				m_MyGroupInfo.m_nResAMax = newResA;
				m_MyGroupInfo.m_nResBMax = newResB;
				m_MyGroupInfo.m_nResCMax = newResC;
			}
			else
			{
				Debug.Log( "Update Group Level Error: m_MyGroupInfo is null" );
			}
		}

		//更新成员信息
		public static void UpdateMemberInfo( DanceGroupMember info )
		{
			// Merges one member into the table. For a known role ID, the stored object is updated
			// field by field. For an unknown one, the passed object itself is stored and its ID is
			// appended to m_listMemberIDs. For the main player, it also refreshes m_MyPosition,
			// m_MyProperty and m_MyContribution. Null input is ignored.
			if ( info != null )
			{
				if ( m_GroupMemberMap.ContainsKey( info.m_nRoleId ) )
				{
					DanceGroupMember member = m_GroupMemberMap[ info.m_nRoleId ];
					member.m_nPosition = info.m_nPosition;
					member.m_nRoleId = info.m_nRoleId;
					member.m_strRoleName = info.m_strRoleName;
					member.m_nSex = info.m_nSex;
					member.m_nLevel = info.m_nLevel;
					member.m_nState = info.m_nState;
					member.m_nContribution = info.m_nContribution;
					member.m_nTotalContibution = info.m_nTotalContibution;
					member.m_nLastOffLineTime = info.m_nLastOffLineTime;
					member.m_bIsVIP = info.m_bIsVIP;
					member.m_nVIPLevel = info.m_nVIPLevel;
					member.m_nMemProperty = info.m_nMemProperty;

					if ( CommonLogicData.IsMainPlayer( info.m_nRoleId ) )
					{
						// When the main player's position changes, the player attribute is updated
						// and a system chat line shows the new title; that text is empty if
						// m_PositionTitle has not been filled yet.
						if ( m_MyPosition != info.m_nPosition )
						{	
							m_MyPosition = info.m_nPosition;
							info.m_nState = 1;
							
							//更新自己身上的舞团信息
							PlayerBase p = CommonLogicData.MainPlayer;
							p.RoleAttr.DanceGroupPos = m_MyPosition;
							
							string strTips = SystemTips.GetTipsContent( "DanceGroup_ChangePos" , null , GetPositionTitle( m_MyPosition ) );
							
							ChatData.AddChatHint( ChatChannel.SCR_CHAT_SYSTEM , strTips );
						}
						m_MyProperty = info.m_nMemProperty;
						m_MyContribution = info.m_nContribution;
					}
				}
				else
				{
					// A main player seen for the first time gets the personal fields set without
					// any chat notice.
					if ( CommonLogicData.IsMainPlayer( info.m_nRoleId ) )
					{
						m_MyPosition = info.m_nPosition;
						m_MyProperty = info.m_nMemProperty;
						m_MyContribution = info.m_nContribution;
						//自己肯定在线
						info.m_nState = 1;
					}
					AddRoleIDtoMemberList( info.m_nRoleId );
					m_GroupMemberMap.Add( info.m_nRoleId, info );
				}

				// Clearing the cache on every merge makes the next GetMemberList call sort again
				// with the new data.
				m_dicSortMemberIDList.Clear();
			}
		}

		/// <summary>
		/// Counts the ID list, which matches the member table as long as both are changed together
		/// through these methods.
		/// </summary>
		public static int GetMemberCount()
		{
			return m_listMemberIDs.Count;
		}

		/// <summary>
		/// A duplicate ID is logged and skipped. UpdateMemberInfo calls this only for IDs not yet
		/// in m_GroupMemberMap.
		/// </summary>
		private static void AddRoleIDtoMemberList( uint nRoleID )
		{
			if ( m_listMemberIDs.Contains( nRoleID ) )
			{
				Debug.LogError( "MyDanceGroupData AddRoleIDtoMemberList, m_listMemberIDs same key : " + nRoleID );
				return;
			}

			m_listMemberIDs.Add( nRoleID );
		}

		/// <summary>
		/// Removing an ID also clears the sort cache; a missing ID is logged and changes nothing.
		/// </summary>
		private static void RemoveRoleIDfromMemberList( uint nRoleID )
		{
			if ( !m_listMemberIDs.Contains( nRoleID ) )
			{
				Debug.LogError( "MyDanceGroupData RemoveRoleIDfromMemberList, m_listMemberIDs no key : " + nRoleID );
				return;
			}
			m_listMemberIDs.Remove( nRoleID );

			m_dicSortMemberIDList.Clear();
		}

		private static void ClearMemberList()
		{
			m_dicSortMemberIDList.Clear();
			m_listMemberIDs.Clear();
		}

		//移除成员信息
		public static void RemoveMemberInfo( uint roleID )
		{
			// Removes the member from both the table and the ID list; an unknown role ID is
			// ignored.
			if ( m_GroupMemberMap.ContainsKey( roleID ) )
			{
				m_GroupMemberMap.Remove( roleID );
				RemoveRoleIDfromMemberList( roleID );
			}
		}

		//更新申请信息
		public static void UpdateApplyInfo( ApplyMemberInfo info )
		{
			// Known applicants are updated in place. New ones are added to both the list and the
			// map as the same object, and if the main player is the group leader, a message box
			// entry names the applicant. After every call the list is sorted again by level,
			// highest first.
			if ( info != null )
			{
				if ( m_ApplyMemberMap.ContainsKey( info.m_nRoleID ) )
				{
					ApplyMemberInfo applyInfo = m_ApplyMemberMap[ info.m_nRoleID ];
					applyInfo.m_nRoleID = info.m_nRoleID;
					applyInfo.m_strRoleName = info.m_strRoleName;
					applyInfo.m_nSex = info.m_nSex;
					applyInfo.m_nLevel = info.m_nLevel;
					applyInfo.m_nExpiredTime = info.m_nExpiredTime;
				}
				else
				{
					m_ApplyMemberList.Add( info );
					m_ApplyMemberMap.Add( info.m_nRoleID , info );

					//提示舞团长有人申请加入
					if ( CommonLogicData.IsMainPlayer( m_MyGroupInfo.m_nLeaderRoleID ) )
					{
						MsgBoxData.AddMsg( MsgBoxInfoType.Function, UIFlag.ui_mydancegroup, null , info.m_strRoleName );
					}
				}

				m_ApplyMemberList.Sort( ApplyMemberSort );
			}
		}

		//申请结束自动移除请求
		public static void RemoveApplyInfo( uint roleID )
		{
			// Looks the applicant up in the map and removes that same object from the list, so
			// both collections stay in step; unknown IDs are ignored.
			if ( m_ApplyMemberMap.ContainsKey( roleID ) )
			{
				ApplyMemberInfo info = m_ApplyMemberMap[ roleID ];
				m_ApplyMemberMap.Remove( roleID );
				m_ApplyMemberList.Remove( info );
			}
		}

		//通过ID查找舞团成员信息
		public static DanceGroupMember GetMemberInfoByID( uint nRoleID )
		{
			// Every sorter resolves IDs through this lookup, which gives null for any ID not in
			// the member table.
			if( m_GroupMemberMap.ContainsKey( nRoleID ) )
			{
				return m_GroupMemberMap[ nRoleID ];
			}
			return null;
		}

		/// <summary>
		/// Returns an empty string for an unknown ID or for a stored entry that is null.
		/// </summary>
		public static string GetMemberNameById( uint roleID )
		{
			string strName = string.Empty;

			if( m_GroupMemberMap.ContainsKey( roleID ) )
			{
				DanceGroupMember info = m_GroupMemberMap[roleID];
				if ( info != null )
				{ 
					strName = info.m_strRoleName;
				}
			}
			return strName;
		}

		//查找权限
		public static bool HasPower( AuthorityType authType )
		{
			// Checks the authority list for the player's own position. Any position other than
			// leader, vice leader or operator has no authority at all. Example: a vice leader
			// asking for AT_AssignOperator gets false, since only the leader list holds it.
			bool bhasPower = false;

			if ( m_MyPosition == (byte)PosType.Leader )
			{
				if ( m_LeaderAuth.Contains( authType ) )
				{
					bhasPower = true;
				}
			}
			else if ( m_MyPosition == (byte)PosType.ViceLeader )
			{
				if ( m_ViceLeaderAuth.Contains( authType ) )
				{
					bhasPower = true;
				}
			}
			else if ( m_MyPosition == (byte)PosType.Operator )
			{
				if ( m_OperaterAuth.Contains( authType ) )
				{
					bhasPower = true;
				}
			}

			return bhasPower;
		}

		//得到职位
		public static string GetPositionTitle( byte pos )
		{
			// Indexes m_PositionTitle directly by position value. An empty list or an out-of-range
			// value gives an empty string. Example: with five titles, position 4 returns
			// TitleName1 and position 0 returns TitleName5.
			string str = string.Empty;
			if ( m_PositionTitle.Count > 0 )
			{
				if ( pos >= 0 && pos < m_PositionTitle.Count )
				{
					str = m_PositionTitle[ pos ];
				}
			}
			return str;
		}

		//排列职位权限
		static private void ArrangePositionAuth()
		{
			// Fills the three lists with a fixed set: eight entries for the leader, five for the
			// vice leader and three for the operator. Clearing each list first keeps repeated
			// calls from adding duplicates.
			m_LeaderAuth.Clear();
			m_LeaderAuth.Add( AuthorityType.AT_ChangeGroupName );
			m_LeaderAuth.Add( AuthorityType.AT_ChangeGroupWord );
			m_LeaderAuth.Add( AuthorityType.AT_ChangeAnnounce );
			m_LeaderAuth.Add( AuthorityType.AT_FireViceLeader );
			m_LeaderAuth.Add( AuthorityType.AT_AssignOperator );
			m_LeaderAuth.Add( AuthorityType.AT_AssignJuniorMan );
			m_LeaderAuth.Add( AuthorityType.AT_AssignLeader  );
			m_LeaderAuth.Add( AuthorityType.AT_FireMember );

			m_ViceLeaderAuth.Clear();
			m_ViceLeaderAuth.Add( AuthorityType.AT_ChangeGroupName );
			m_ViceLeaderAuth.Add( AuthorityType.AT_ChangeAnnounce );
			m_ViceLeaderAuth.Add( AuthorityType.AT_FireViceLeader );
			m_ViceLeaderAuth.Add( AuthorityType.AT_FireMember );
			m_ViceLeaderAuth.Add( AuthorityType.AT_AssignLeader );

			m_OperaterAuth.Clear();
			m_OperaterAuth.Add( AuthorityType.AT_ChangeGroupName );
			m_OperaterAuth.Add( AuthorityType.AT_FireViceLeader );
			m_OperaterAuth.Add( AuthorityType.AT_FireMember );
		}

		/// <summary>
		/// Fills each empty custom title in the group info with a default tip text, writing it back
		/// into m_MyGroupInfo. It then lists the titles from TitleName5 up to TitleName1, so the
		/// list index matches the position value used by GetPositionTitle. If the group info is
		/// null, the list stays empty.
		/// </summary>
		static private void ArrangePositionTitle()
		{
			m_PositionTitle.Clear();

			if ( m_MyGroupInfo != null )
			{
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_nTitleName5 ) == true )
				{
					m_MyGroupInfo.m_nTitleName5 = SystemTips.GetTipsContent( "DanceGroup_JuniorMen" );
				}
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_nTitleName4 ) == true )
				{
					m_MyGroupInfo.m_nTitleName4 = SystemTips.GetTipsContent( "DanceGroup_SeniorMen" );
				}
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_nTitleName3 ) == true )
				{
					m_MyGroupInfo.m_nTitleName3 = SystemTips.GetTipsContent( "DanceGroup_Operater" );
				}
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_nTitleName2 ) == true )
				{
					m_MyGroupInfo.m_nTitleName2 = SystemTips.GetTipsContent( "DanceGroup_ViceLeader" );
				}
				if ( string.IsNullOrEmpty( m_MyGroupInfo.m_nTitleName1 ) == true )
				{
					m_MyGroupInfo.m_nTitleName1 = SystemTips.GetTipsContent( "DanceGroup_Leader" );
				}

				m_PositionTitle.Add( m_MyGroupInfo.m_nTitleName5 );
				m_PositionTitle.Add( m_MyGroupInfo.m_nTitleName4 );
				m_PositionTitle.Add( m_MyGroupInfo.m_nTitleName3 );
				m_PositionTitle.Add( m_MyGroupInfo.m_nTitleName2 );
				m_PositionTitle.Add( m_MyGroupInfo.m_nTitleName1 );
			}
			else
			{
				Debug.Log( "Arrange Group Position Title Error: m_MyGroupInfo is null" );
			}
		}

		/*
		 * 舞团成员(贡献值低>下线时间短)
		 * */
		private static int DanceMemberSortScore( uint nRoleID1 , uint nRoleID2 )
		{
			// Offline time is compared raw here, without counting online members as zero, and the
			// larger time sorts first. Equal on both keys returns 0.
			DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
			DanceGroupMember y = GetMemberInfoByID( nRoleID2 );
			
			if ( x == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
				return -1;
			}
			
			if ( y == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
				return -1;
			}
			
			//贡献度低的排在前
			if ( x.m_nTotalContibution < y.m_nTotalContibution )
			{
				return -1;
			}
			else if ( x.m_nTotalContibution > y.m_nTotalContibution )
			{
				return 1;
			}
			
			//下线时间短的排前面
			if ( x.m_nLastOffLineTime > y.m_nLastOffLineTime )
			{
				return -1;
			}
			else if ( x.m_nLastOffLineTime < y.m_nLastOffLineTime )
			{
				return 1;
			}
			
			return 0;
		}

		/*
		 * 舞团成员（下线时间短>贡献度低）
		 * */
		private static int DanceMemberSortOffLine( uint nRoleID1 , uint nRoleID2 )
		{
			// Uses the same two keys as DanceMemberSortScore, with their priority reversed.
			DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
			DanceGroupMember y = GetMemberInfoByID( nRoleID2 );
			
			if ( x == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
				return -1;
			}
			
			if ( y == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
				return -1;
			}
			
			//下线时间短的排前面
			if ( x.m_nLastOffLineTime > y.m_nLastOffLineTime )
			{
				return -1;
			}
			else if ( x.m_nLastOffLineTime < y.m_nLastOffLineTime )
			{
				return 1;
			}
			
			//贡献度低的排在前
			if ( x.m_nTotalContibution < y.m_nTotalContibution )
			{
				return -1;
			}
			else if ( x.m_nTotalContibution > y.m_nTotalContibution )
			{
				return 1;
			}

			return 0;
		}

		/*
		 * 舞团成员（在线状态，职位，等级排序）
		 * */
		private static int DanceMemberSortNormal( uint nRoleID1 , uint nRoleID2 )
		{
			// Sorts by higher m_nState, then higher position, then higher level. Equal on all
			// three returns 0, with no role ID tie-break, unlike MemberListNormalSort.
			DanceGroupMember x = GetMemberInfoByID( nRoleID1 );
			DanceGroupMember y = GetMemberInfoByID( nRoleID2 );

			if ( x == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,x can not be null. ID : " + nRoleID2 );
				return -1;
			}

			if ( y == null )
			{
				Debug.LogError( "MyDanceGroupData DanceMemberSortNormal ,y can not be null. ID : " + nRoleID1 );
				return -1;
			}

			//在线的排前面
			if ( x.m_nState > y.m_nState )
			{
				return -1;
			}
			else if ( x.m_nState < y.m_nState )
			{
				return 1;
			}

			//职位高的排前面
			if ( x.m_nPosition > y.m_nPosition )
			{
				return -1;
			}
			else if ( x.m_nPosition < y.m_nPosition )
			{
				return 1;
			}

			//等级高的排前面
			if ( x.m_nLevel > y.m_nLevel )
			{
				return -1;
			}
			else if ( x.m_nLevel < y.m_nLevel )
			{
				return 1;
			}

			return 0;
		}

		//申请者排序
		//高等级的排前
		private static int ApplyMemberSort( ApplyMemberInfo x , ApplyMemberInfo y )
		{
			//先按照等级排
			int ret = -( x.m_nLevel - y.m_nLevel );
			// Example: levels 30 and 20 give -(10) = -10, so the level 30 applicant sorts first.
			// Equal levels return 0, and List.Sort keeps no fixed order among them.
			return ret;
		}


		/// <summary>
		/// Scans the member table for the leader's role ID. It returns that member's VIP level only
		/// if the member is flagged VIP, and 0 when the leader is not VIP or not in the table.
		/// </summary>
		public static ushort GetLeaderShowVIPLevel()
		{
			foreach( KeyValuePair<uint , DanceGroupMember> memberInfo in m_GroupMemberMap )
			{
				DanceGroupMember member = memberInfo.Value;
				if ( member.m_nRoleId == m_MyGroupInfo.m_nLeaderRoleID )
				{
					if ( member.m_bIsVIP )
					{
						return member.m_nVIPLevel;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Sends the open-activity request and starts waiting on the star-info result message type,
		/// the reply that SerializeDanceGroupActivityInfo reads.
		/// </summary>
		public static void SendOpenActivityMsg()
		{
			GameMsg_C2S_OpenDanceGroupActivity msg = new GameMsg_C2S_OpenDanceGroupActivity();
			NetworkMgr.SendMsg( msg );
			MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult );
		}
	}
}
