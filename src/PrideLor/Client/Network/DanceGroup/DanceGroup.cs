/*
 * Reads dance-group, challenge and shop data sent by the server, and writes the client's
 * dance-group requests. The data classes fill their public fields in a fixed order from a
 * NetReadBuffer, and nested lists are read as a ushort count followed by that many elements. The
 * fields carry no tags, so each read order must match the sender's layout exactly. A misplaced
 * read shifts every later field. Request classes give their GameMsgType to GameMsgBase and write
 * their payload in doEncode, and reply classes read theirs in doDecode and offer a static
 * CreateMsg that returns a new instance.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.DanceGroup
{
	/// <summary>
	/// State of one challenge storey, filled by DoDecode: twelve scalar fields and then a counted
	/// list of rewards.
	/// </summary>
	public class ChallengeStoreyWholeInfo
	{
		public int m_nStoreyIndex;
		public byte m_nStoreyState;
		public uint m_nActiveValue;
		public byte m_nLevel;
		public byte m_nMode;
		public ushort m_nMusicID;
		public byte m_nTargetType;
		public uint m_nTargetScore;
		public uint m_nCurrentScore;
		
		public ushort m_nAdditional;
		public ushort m_nMaxChance;
		public ushort m_nCurChance;
		/// <summary>
		/// Starts empty. DoDecode only appends, so decoding into the same instance twice leaves the
		/// rewards of both reads in the list.
		/// </summary>
		public List<RewardItemElem> m_ListReward=new List<RewardItemElem>();
		
		public  void DoDecode(NetReadBuffer DataIn)
		{
			m_nStoreyIndex = DataIn.GetInt();
			m_nStoreyState = DataIn.GetByte();
			m_nActiveValue = DataIn.GetUInt();
			m_nLevel = DataIn.GetByte();
			m_nMode = DataIn.GetByte();
			m_nMusicID = DataIn.GetUShort();
			m_nTargetType = DataIn.GetByte();
			m_nTargetScore = DataIn.GetUInt();
			m_nCurrentScore = DataIn.GetUInt();
			m_nAdditional = DataIn.GetUShort();
			m_nMaxChance = DataIn.GetUShort();
			m_nCurChance = DataIn.GetUShort();
			
			// The count is a ushort, so at most 65535 rewards follow; a count of zero reads
			// nothing more and leaves the list as it was.
			ushort count=DataIn.GetUShort();
			
			for(int i=0;i<count;++i)
			{
				RewardItemElem elem=new RewardItemElem();
				// Each element reads its own fields from the same buffer, so the next element, or
				// whatever follows the list, starts where this one stopped.
				elem.doDecode(DataIn);
				
				m_ListReward.Add(elem);
			}
			
		}
	}
	/// <summary>
	/// One row of a challenge ranking, read field by field by DoDecode.
	/// </summary>
	public class ChallengeRankInfo
	{
		public byte m_nRankType;
		public uint m_nRoleID;
		public string m_strRoleName=string.Empty;
		public ushort m_nRank;
		public uint m_nScore;
		public ushort m_nInspireCount;
		
		public  void DoDecode(NetReadBuffer DataIn)
		{
			m_nRankType = DataIn.GetByte();
			m_nRoleID = DataIn.GetUInt();
			// The name string sits between the role ID and the rank, so it must be read here for
			// the rank, score and inspire count to line up.
			m_strRoleName = DataIn.GetPerfixString();
			m_nRank = DataIn.GetUShort();
			m_nScore = DataIn.GetUInt();
			m_nInspireCount = DataIn.GetUShort();
		}
		
	}
	/// <summary>
	/// Room setup for a challenge plus its dancers. The defaults for m_nRoomType (5) and m_bIsHost
	/// (true) stay in force only until DoDecode overwrites both.
	/// </summary>
	public class ChallengeRoomInfo
	{
		public byte m_nSceneID;
		public short m_nSongID;	
		public byte m_nMode;
		public byte m_nLevel;
		public byte m_nSelfRoomType;
		public byte m_nDanceModeType;
		public byte m_nRoomType=5;
		public bool m_bIsHost=true;
		public List<RoomPlayerInfo> m_ListDancer=new List<RoomPlayerInfo>();

		public void  DoDecode(NetReadBuffer DataIn)
		
		{
			// Room type comes first, although the class declares it after the other room fields.
			m_nRoomType = DataIn.GetByte();
			m_nSceneID = DataIn.GetByte();
			m_nSongID = DataIn.GetShort();
			m_nMode = DataIn.GetByte();
			m_nLevel = DataIn.GetByte();
			m_nSelfRoomType = DataIn.GetByte();
			m_nDanceModeType=DataIn.GetByte();
			
			m_bIsHost = DataIn.GetBool();
			
			// A count of 0 leaves m_ListDancer unchanged; otherwise that many players follow, each
			// appended without clearing earlier entries.
			ushort count = DataIn.GetUShort();
			for(int i=0;i<count;++i)
			{
				RoomPlayerInfo info=new RoomPlayerInfo();
				// Players are read with the challenge-specific decoder of RoomPlayerInfo, not its
				// ordinary one, so the layout after each player depends on that method.
				info.doDecode_Challenge(DataIn);
				
				m_ListDancer.Add(info);
			}
		}
	}
	/// <summary>
	/// Outcome of one challenge attempt: a group target and score, the player's own target and
	/// score, then grade and judgment counts.
	/// </summary>
	public class ChallengeScoreInfo
	{
		public byte m_nResType;
		public byte m_nTargetType;
		public uint m_nTargetScore;
		public uint m_nCurScore;
		public uint m_nMyTargetScore;
		public uint m_nMyScore;
		
		public ushort m_nAdditional;
		public byte m_nGrade;
		public int m_nPerfect;
		public int m_nCool;
		public int m_nGood;
		public int m_nBad;
		public int m_nMiss;
		public int m_nSpecial; 

		public void DoDecode( NetReadBuffer DataIn)
		{
			m_nResType = DataIn.GetByte();
			m_nTargetType = DataIn.GetByte();
			m_nTargetScore = DataIn.GetUInt();
			m_nCurScore = DataIn.GetUInt();
			m_nMyTargetScore = DataIn.GetUInt();
			m_nMyScore = DataIn.GetUInt();
			
			// After the four uint scores come a ushort and a byte, and then six int judgment
			// counters in the order perfect, cool, good, bad, miss, special.
			m_nAdditional = DataIn.GetUShort();
			m_nGrade = DataIn.GetByte();
			m_nPerfect = DataIn.GetInt();
			m_nCool = DataIn.GetInt();
			m_nGood = DataIn.GetInt();
			m_nBad = DataIn.GetInt();
			m_nMiss = DataIn.GetInt();
			m_nSpecial = DataIn.GetInt();
		}
	}
	/// <summary>
	/// Details of the player's own dance group, with two decoders for two packet layouts that
	/// differ only in whether profile and announcement are present.
	/// </summary>
	public class MyDanceGroupInfo
	{
		public uint m_nGroupID;
		public string m_strGroupName=string.Empty;
		public uint m_nLeaderRoleID;
		public string m_strLeaderRoleName=string.Empty;
		public ushort m_nLevel;
		public ushort m_nColor;
		public ushort m_nBadge;
		public ushort m_nEffect;
		public uint m_nResA;
		public uint m_nResB;
		public uint m_nResC;
		public uint m_nResAMax;
		public uint m_nResBMax;
		public uint m_nResCMax;
		public uint m_nHonor;
		public string m_strProfile = string.Empty;
		public string m_strAnnouncement = string.Empty;
		public uint m_nCreateTime;
		public bool m_bCanRequestEnter;
		public float m_nLastDismissTime;
		public float m_nLastCancelDismissTime;
		public string m_nTitleName1 = string.Empty;
		public string m_nTitleName2 = string.Empty;
		public string m_nTitleName3 = string.Empty;
		public string m_nTitleName4 = string.Empty;
		public string m_nTitleName5 = string.Empty;
		public uint m_nMaxMemberCount;
		public int m_nCeremonyCount;
		public uint m_nDanceGroupActiveValue;

		
		/// <summary>
		/// Full layout: after the honor value it reads the profile and announcement strings, then
		/// the creation time.
		/// </summary>
		public void doDecodeAll(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			m_strGroupName = DataIn.GetPerfixString();
			m_nLeaderRoleID = DataIn.GetUInt();
			m_strLeaderRoleName = DataIn.GetPerfixString();
			m_nLevel = DataIn.GetUShort();
			m_nColor = DataIn.GetUShort();
			m_nBadge = DataIn.GetUShort();
			m_nEffect = DataIn.GetUShort();
			m_nResA = DataIn.GetUInt();
			m_nResB = DataIn.GetUInt();
			m_nResC = DataIn.GetUInt();
			m_nResAMax = DataIn.GetUInt();
			m_nResBMax = DataIn.GetUInt();
			m_nResCMax = DataIn.GetUInt();
			m_nHonor = DataIn.GetUInt();
			m_strProfile = DataIn.GetPerfixString();
			m_strAnnouncement = DataIn.GetPerfixString();
			m_nCreateTime = DataIn.GetUInt();
			m_bCanRequestEnter = DataIn.GetBool();
			// Both dismiss times arrive as uint and are stored in float fields. Values above
			// 16777216 round to the nearest float, so 16777217 is kept as 16777216.
			uint a = DataIn.GetUInt();
			m_nLastDismissTime = a;
			uint b = DataIn.GetUInt();
			m_nLastCancelDismissTime = b;

			// The five title names arrive in a fixed order and fill slots 1 to 5 in that order.
			m_nTitleName1 = DataIn.GetPerfixString();
			m_nTitleName2 = DataIn.GetPerfixString();
			m_nTitleName3 = DataIn.GetPerfixString();
			m_nTitleName4 = DataIn.GetPerfixString();
			m_nTitleName5 = DataIn.GetPerfixString();
			
			m_nMaxMemberCount = DataIn.GetUInt();
			m_nCeremonyCount = DataIn.GetInt();
			m_nDanceGroupActiveValue = DataIn.GetUInt();
		}
		/// <summary>
		/// Same as doDecodeAll but without the profile and announcement strings. Those two fields
		/// keep whatever they held before. Using this decoder on a full packet, or the reverse,
		/// shifts every field from the creation time on.
		/// </summary>
		public void doDecodeData(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			m_strGroupName = DataIn.GetPerfixString();
			m_nLeaderRoleID = DataIn.GetUInt();
			m_strLeaderRoleName = DataIn.GetPerfixString();
			m_nLevel = DataIn.GetUShort();
			m_nColor = DataIn.GetUShort();
			m_nBadge = DataIn.GetUShort();
			m_nEffect = DataIn.GetUShort();
			m_nResA = DataIn.GetUInt();
			m_nResB = DataIn.GetUInt();
			m_nResC = DataIn.GetUInt();
			m_nResAMax = DataIn.GetUInt();
			m_nResBMax = DataIn.GetUInt();
			m_nResCMax = DataIn.GetUInt();
			m_nHonor = DataIn.GetUInt();
			// Here the creation time follows the honor value directly, which is where the two
			// decoders part ways.
			m_nCreateTime = DataIn.GetUInt();
			m_bCanRequestEnter = DataIn.GetBool();
			uint a = DataIn.GetUInt();
			m_nLastDismissTime = a;
			uint b = DataIn.GetUInt();
			m_nLastCancelDismissTime = b;

			m_nTitleName1 = DataIn.GetPerfixString();
			m_nTitleName2 = DataIn.GetPerfixString();
			m_nTitleName3 = DataIn.GetPerfixString();
			m_nTitleName4 = DataIn.GetPerfixString();
			m_nTitleName5 = DataIn.GetPerfixString();
			
			m_nMaxMemberCount = DataIn.GetUInt();
			m_nCeremonyCount = DataIn.GetInt();
			m_nDanceGroupActiveValue = DataIn.GetUInt();
		}
	}

	/// <summary>
	/// One entry of the group's record list. m_strContent has no initializer and stays null until
	/// doDecode runs.
	/// </summary>
	public class DanceGroupRecordInfo
	{
		public uint m_nGroupId;
		public uint m_nRoleId;
		public string m_strContent;
		public uint m_nRecordTime;
		public ushort m_nDay;
		
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nGroupId = DataIn.GetUInt();
			m_nRoleId = DataIn.GetUInt();
			m_strContent = DataIn.GetPerfixString();
			m_nRecordTime = DataIn.GetUInt();
			m_nDay = DataIn.GetUShort();
		}
	}
	
	/// <summary>
	/// One member row of a group list, read in a fixed order by doDecode.
	/// </summary>
	public class DanceGroupMember
	{
		public byte m_nPosition;
		public uint m_nRoleId;
		public string m_strRoleName=string.Empty;
		public byte m_nSex;
		public ushort m_nLevel;
		public byte m_nState ;
		public uint m_nContribution;
		public uint m_nTotalContibution;
		public uint m_nLastOffLineTime;
		public bool m_bIsVIP;
		public ushort m_nVIPLevel;
		public byte m_nMemProperty;
		
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nPosition = DataIn.GetByte();
			m_nRoleId = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_nSex = DataIn.GetByte();
			m_nLevel = DataIn.GetUShort();
			m_nState = DataIn.GetByte();
			m_nContribution = DataIn.GetUInt();
			m_nTotalContibution = DataIn.GetUInt();
			m_nLastOffLineTime = DataIn.GetUInt();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
			m_nMemProperty = DataIn.GetByte();
		}
	}
	/// <summary>
	/// Summary of a group as shown in a list or search result.
	/// </summary>
	public class DanceGroupInfo
	{
		/// <summary>
		/// doDecode does not read this field, so it stays 0 unless assigned from outside the class.
		/// </summary>
		public int m_index;
		public uint m_nGroupID;
		public string m_strGroupName=string.Empty;
		
		public uint m_nLeaderRoleID;
		public string m_strLeaderRoleName=string.Empty;
		public ushort m_nGroupLevel;
		public ushort m_nGroupLogoID;
		public uint m_nHonor;
		public string m_strGroupIntro=string.Empty;
		/// <summary>
		/// Despite its prefix, this field is a uint read with GetUInt.
		/// </summary>
		public uint m_strCreateDate;
		public bool m_bCanRequestEnter;
		public bool m_bHaveRequest;
		public ushort m_nMemberCount;
		public ushort m_nMaxMemberCount;
		public bool m_bLeaderIsVIP;
		public ushort m_nLeaderVIPLevel;
		public ushort m_nEffectID;
		
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			m_strGroupName = DataIn.GetPerfixString();
			m_nLeaderRoleID = DataIn.GetUInt();
			m_strLeaderRoleName = DataIn.GetPerfixString();
			m_nGroupLevel = DataIn.GetUShort();
			m_nGroupLogoID = DataIn.GetUShort();
			m_nHonor = DataIn.GetUInt();
			m_strGroupIntro = DataIn.GetPerfixString();
			m_strCreateDate = DataIn.GetUInt();
			m_bCanRequestEnter = DataIn.GetBool();
			m_bHaveRequest = DataIn.GetBool();
			m_nMemberCount = DataIn.GetUShort();
			m_nMaxMemberCount = DataIn.GetUShort();
			m_bLeaderIsVIP = DataIn.GetBool();
			m_nLeaderVIPLevel = DataIn.GetUShort();
			m_nEffectID = DataIn.GetUShort();
		}
	}
	/// <summary>
	/// Holds data for the group star activity. doDecodeBaseInfo sets only the packet day, star
	/// level and power value. The counters, rule text, dictionaries and lists keep their initial
	/// values unless assigned from outside the class.
	/// </summary>
	public class DanceGroupActivityInfo                           
	{
		public ushort m_nPacketDay;
		public ushort m_nStarLevel;
		public uint m_nCurrentPowerValue;
		public ushort m_nNormalCount;
		public ushort m_nTotalNormalCount;
		public ushort m_nMoneyCount;
		public ushort m_nTotalMoneyCount;
		public ushort m_nMoneyNum;
		public ushort m_nMCoinCount;
		public ushort m_nMCoinNum;
		public ushort m_nTotalMCoinCount;
		public string m_strRuleContent;

		/// <summary>
		/// Both dictionaries and both lists start empty, so a reader finds no entries until
		/// something adds them.
		/// </summary>
		public Dictionary<ushort, DanceGroupActivityStarBaseInfo> m_starBaseInfoList = new Dictionary<ushort, DanceGroupActivityStarBaseInfo>();
		public Dictionary<ushort, List<RewardItemElem>> m_packetRewardList = new Dictionary<ushort, List<RewardItemElem>>();	
		public List<ushort> m_openPacketList = new List<ushort>();	
		
		public List<RewardItemElem> m_rewardList = new List<RewardItemElem>();	
	
		/// <summary>
		/// Reads only three values; any further data of the same packet must be read by the caller
		/// after this returns.
		/// </summary>
		public void doDecodeBaseInfo(NetReadBuffer DataIn)
		{
			m_nPacketDay = DataIn.GetUShort();	
			m_nStarLevel = DataIn.GetUShort();	
			m_nCurrentPowerValue = DataIn.GetUInt();	
		}	
	}
	/// <summary>
	/// Plain data holder with no decoder. All fields are assigned from outside the class, and
	/// m_strName stays null until then.
	/// </summary>
	public class DanceGroupActivityStarBaseInfo
	{
		public ushort m_nStarLevel;	
		public ushort m_nProgressValue ;	
		public ushort m_conLow ;	
		public ushort m_conMid;	
		public ushort m_conHigh;	
		public string m_strName;

	}

	/// <summary>
	/// One pending applicant to the group, read by doDecode.
	/// </summary>
	public class ApplyMemberInfo
	{
		public uint m_nRoleID;
		public string m_strRoleName = string.Empty;
		public byte m_nSex;
		public ushort m_nLevel;
		public uint m_nExpiredTime;
		public bool m_bIsVIP;
		public ushort m_nVIPLevel;
		
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_nSex = DataIn.GetByte();
			m_nLevel = DataIn.GetUShort();
			m_nExpiredTime = DataIn.GetUInt();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
		}
	}
	
	/// <summary>
	/// A group-shop exchange entry: the base exchange fields, then a price given as currency type,
	/// amount and required contribution.
	/// </summary>
	public class DanceGroupShopExchangeInfo : PrideLor.Client.Network.Mall.MallExchangeInfoBase
	{
		public byte m_nRequestMoneyType;
		public uint m_nRequestMoneyCount;
		public uint m_nRequestContribution;
		public override void DoDecode( NetReadBuffer DataIn)
		{
			// The base fields come first in the packet, so the base decode must run before the
			// three extra fields are read.
			base.DoDecode(DataIn);
			
			m_nRequestMoneyType = DataIn.GetByte();
			m_nRequestMoneyCount = DataIn.GetUInt();
			m_nRequestContribution = DataIn.GetUInt();
			
			// Copies the price into the base class's currency field that matches the type byte: Pt
			// fills m_nMBCount, PtBind fills m_nBindMBCount and Money fills m_nGoldCoin. Any other
			// type leaves all three as the base decode set them.
			if(m_nRequestMoneyType==(byte)ItemNumerical_Type.Pt)
			{
				m_nMBCount=m_nRequestMoneyCount;
			}
			else if(m_nRequestMoneyType==(byte)ItemNumerical_Type.PtBind)
			{
				m_nBindMBCount=m_nRequestMoneyCount;
			}
			else if(m_nRequestMoneyType==(byte)ItemNumerical_Type.Money)
			{
				m_nGoldCoin=m_nRequestMoneyCount;
			}
		}
	}
	
	/// <summary>
	/// Asks for the player's own group. The payload is a single ushort, sent as 0 unless the caller
	/// sets it.
	/// </summary>
	public class GameMsg_C2S_RequestMyDanceGroup : GameMsgBase
	{
		public ushort m_ClickPlace = 0;	
		public GameMsg_C2S_RequestMyDanceGroup() : base(GameMsgType.MSG_C2S_RequestMyDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_ClickPlace);
			
			return true;
		}
	}
	
	public class GameMsg_C2S_CreateDanceGroup : GameMsgBase
	{
		public string m_strGroupName = string.Empty;
		public ushort m_nGroupLogo = 0;
		public string m_GroupIntro = string.Empty;
		
		public GameMsg_C2S_CreateDanceGroup() : base(GameMsgType.MSG_C2S_CreateDanceGroup)
		{
		}

		/// <summary>
		/// Writes name, logo and introduction in that order.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strGroupName);
			DataOut.PutUShort(m_nGroupLogo);
			DataOut.PutString(m_GroupIntro);	
			return true;
		}
	}
	public class GameMsg_C2S_RequestEnterDanceGroup : GameMsgBase
	{
		public uint m_nGroupID;
		
		public GameMsg_C2S_RequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_RequestEnterDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nGroupID);
			return true;
		}
	}
	public class GameMsg_C2S_CancelRequestEnterDanceGroup:GameMsgBase
	{
		public uint m_nGroupID;
		
		public GameMsg_C2S_CancelRequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_CancelRequestEnterDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nGroupID);
			return true;
		}
	}
	public class GameMsg_C2S_ReplyRequestEnterDanceGroup : GameMsgBase
	{
		public uint m_nRoleID ;
		public bool m_bAllow ;
		
		public GameMsg_C2S_ReplyRequestEnterDanceGroup() : base(GameMsgType.MSG_C2S_ReplyRequestEnterDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nRoleID);
			DataOut.PutBool(m_bAllow);
			return true;
		}
	}
	/// <summary>
	/// Answers several join requests at once with a single allow-or-deny flag.
	/// </summary>
	public class GameMsg_C2S_ReplyRequestListEnterDanceGroup : GameMsgBase
	{
		public List<uint> m_nRoleIDList;				
		public bool m_bAllow;
		
		public GameMsg_C2S_ReplyRequestListEnterDanceGroup() : base(GameMsgType.MSG_C2S_ReplyRequestListEnterDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// A null list is sent as count 0 with no IDs. The count is cast to ushort, so a list
			// of 65537 IDs gives count 1 and only the first ID is written.
			ushort count = m_nRoleIDList == null ? (ushort)0 : (ushort)m_nRoleIDList.Count;
			DataOut.PutUShort(count);
			for (ushort i = 0; i < count; i++)
			{
				DataOut.PutUInt(m_nRoleIDList[i]);
			}
			// The flag follows the ID list and applies to every listed role.
			DataOut.PutBool(m_bAllow);
			return true;
		}
	}
	public class GameMsg_C2S_GetDanceGroupInfo:GameMsgBase
	{
		public uint m_nGroupID;
		
		public GameMsg_C2S_GetDanceGroupInfo() : base(GameMsgType.MSG_C2S_GetDanceGroupInfo)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nGroupID);
			return true;
		}
	}
	/// <summary>
	/// Paged search by name: start index, page size, then the name string.
	/// </summary>
	public class GameMsg_C2S_GetDanceGroupInfoByName:GameMsgBase
	{
		public uint m_nBeginIndex;
		public ushort m_nCount;	
		public string m_nGroupName;
		
		public GameMsg_C2S_GetDanceGroupInfoByName() : base(GameMsgType.MSG_C2S_GetDanceGroupInfoByName)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nBeginIndex);
			DataOut.PutUShort(m_nCount);
			DataOut.PutString(m_nGroupName);
			return true;
		}
	}
	/// <summary>
	/// Paged group list: start index and number of entries, without a name filter.
	/// </summary>
	public class GameMsg_C2S_GetDanceGroupInfoList:GameMsgBase
	{
		public uint m_nBeginIndex;
		public ushort m_nCount;	
		
		public GameMsg_C2S_GetDanceGroupInfoList() : base(GameMsgType.MSG_C2S_GetDanceGroupInfoList)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nBeginIndex);
			DataOut.PutUShort(m_nCount);
			return true;
		}
	}
	
	/// <summary>
	/// The message type alone carries this request, so doEncode writes no payload.
	/// </summary>
	public class GameMsg_C2S_ExitDanceGroup : GameMsgBase
	{
		public GameMsg_C2S_ExitDanceGroup() : base(GameMsgType.MSG_C2S_ExitDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	public class GameMsg_C2S_ChangeDanceGroupLeader:GameMsgBase
	{
		public uint m_nNewLeaderID;					
		
		public GameMsg_C2S_ChangeDanceGroupLeader() : base(GameMsgType.MSG_C2S_ChangeDanceGroupLeader)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nNewLeaderID);
			return true;
		}
	}
	/// <summary>
	/// Dismissing and cancelling a dismissal both send the message type only, with no payload.
	/// </summary>
	public class GameMsg_C2S_DismissDanceGroup : GameMsgBase
	{		
		public GameMsg_C2S_DismissDanceGroup() : base(GameMsgType.MSG_C2S_DismissDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	public class GameMsg_C2S_CancelDismissDanceGroup : GameMsgBase
	{		
		public GameMsg_C2S_CancelDismissDanceGroup() : base(GameMsgType.MSG_C2S_CancelDismissDanceGroup)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	/// <summary>
	/// Changes one member's title: the target role ID, then the new title as a uint.
	/// </summary>
	public class GameMsg_C2S_ChangeDanceGroupTitle:GameMsgBase
	{
		public uint m_nTargetRoleID;
		public uint m_nNewTitle;			
		
		public GameMsg_C2S_ChangeDanceGroupTitle() : base(GameMsgType.MSG_C2S_ChangeDanceGroupTitle)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nTargetRoleID);
			DataOut.PutUInt(m_nNewTitle);
			return true;
		}
	}
	/// <summary>
	/// Removes members from the group: a ushort count and then one uint per role ID.
	/// </summary>
	public class GameMsg_C2S_KickOutDanceGroupMember:GameMsgBase
	{
		public List<uint> m_nListRoleID;
		
		public GameMsg_C2S_KickOutDanceGroupMember() : base(GameMsgType.MSG_C2S_KickOutDanceGroupMember)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// A null list still produces a valid payload with count 0. The problem is logged
			// through the Unity console and doEncode still returns true.
			if (m_nListRoleID == null)
			{
				DataOut.PutUShort(0);
				UnityEngine.Debug.LogError("GameMsg_C2S_KickOutDanceGroupMember doEncode, Empty m_nListRoleID");
			}
			else 
			{
				DataOut.PutUShort((ushort)m_nListRoleID.Count);
				for (int i = 0; i < m_nListRoleID.Count; i++)
				{
					DataOut.PutUInt(m_nListRoleID[i]);
				}
			}
			return true;
		}
	}
	public class GameMsg_C2S_UpdateDanceGroupColor:GameMsgBase
	{
		public ushort m_nColor;
		
		public GameMsg_C2S_UpdateDanceGroupColor() : base(GameMsgType.MSG_C2S_UpdateDanceGroupColor)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nColor);
			return true;
		}
	}
	public class GameMsg_C2S_UpdateDanceGroupBadge:GameMsgBase
	{
		public ushort m_nBadge;
		
		public GameMsg_C2S_UpdateDanceGroupBadge() : base(GameMsgType.MSG_C2S_UpdateDanceGroupBadge)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nBadge);
			return true;
		}
	}
	/// <summary>
	/// Renames a title slot: the slot number as a ushort, then the new text.
	/// </summary>
	public class GameMsg_C2S_UpdateDanceGroupTitleName:GameMsgBase
	{
		public ushort m_nTitle;
		public string m_strTitleName = string.Empty;
		
		public GameMsg_C2S_UpdateDanceGroupTitleName() : base(GameMsgType.MSG_C2S_UpdateDanceGroupTitleName)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nTitle);
			DataOut.PutString(m_strTitleName);
			return true;
		}
	}
	public class GameMsg_C2S_UpdateDanceGroupProfile:GameMsgBase
	{		
		public string m_strProfile = string.Empty;
		
		public GameMsg_C2S_UpdateDanceGroupProfile() : base(GameMsgType.MSG_C2S_UpdateDanceGroupProfile)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strProfile);
			return true;
		}
	}
	public class GameMsg_C2S_UpdateDanceGroupAnnouncement:GameMsgBase
	{		
		public string m_strAnnouncement = string.Empty;
		
		public GameMsg_C2S_UpdateDanceGroupAnnouncement() : base(GameMsgType.MSG_C2S_UpdateDanceGroupAnnouncement)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strAnnouncement);
			return true;
		}
	}
	/// <summary>
	/// Sends a single ushort type and nothing else.
	/// </summary>
	public class GameMsg_C2S_SelectDanceGroupTuanhui:GameMsgBase
	{		
		public ushort m_nType;
		
		public GameMsg_C2S_SelectDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_SelectDanceGroupTuanhui)
		{
			
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nType);
			return true;
		}
	}
	/// <summary>
	/// Sends m_nTye and then m_nUnlockId, both as ushort.
	/// </summary>
	public class GameMsg_C2S_UnlockDanceGroupTuanhui:GameMsgBase
	{	
		public ushort m_nTye;
		public ushort m_nUnlockId;	
		
		public GameMsg_C2S_UnlockDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_UnlockDanceGroupTuanhui)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nTye);
			DataOut.PutUShort(m_nUnlockId);
			return true;
		}
	}
	/// <summary>
	/// Sends the chosen badge ID and effect ID, in that order.
	/// </summary>
	public class GameMsg_C2S_SaveDanceGroupTuanhui:GameMsgBase
	{
		public ushort m_nBadgeId;	
		public ushort m_nEffectId;	
		
		public GameMsg_C2S_SaveDanceGroupTuanhui() : base(GameMsgType.MSG_C2S_SaveDanceGroupTuanhui)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nBadgeId);
			DataOut.PutUShort(m_nEffectId);
			return true;
		}
	}
	
	/// <summary>
	/// Star-activity query with no payload; the message type is the whole request.
	/// </summary>
	public class GameMsg_C2S_DanceGroupActivityStarGetInfo : GameMsgBase
	{
		public GameMsg_C2S_DanceGroupActivityStarGetInfo() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarGetInfo)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	/// <summary>
	/// Also carries no payload.
	/// </summary>
	public class GameMsg_C2S_DanceGroupActivityStarGetPowerInfo:GameMsgBase
	{
		public GameMsg_C2S_DanceGroupActivityStarGetPowerInfo() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarGetPowerInfo)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	public class GameMsg_C2S_DanceGroupActivityStarOpenPacket : GameMsgBase
	{
		/// <summary>
		/// Defaults to 1, so a request sent without setting the level asks for level 1.
		/// </summary>
		public ushort m_nStarLevel = 1;
		public GameMsg_C2S_DanceGroupActivityStarOpenPacket() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarOpenPacket)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nStarLevel);	
			return true;
		}
	}
	public class GameMsg_C2S_DanceGroupActivityStarAddPower:GameMsgBase
	{
		/// <summary>
		/// Defaults to 1 when the caller does not set it.
		/// </summary>
		public ushort m_nType = 1;
		public GameMsg_C2S_DanceGroupActivityStarAddPower() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarAddPower)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nType);
			return true;
		}
	}
	
	/// <summary>
	/// Record and activity requests here carry no payload.
	/// </summary>
	public class GameMsg_C2S_DanceGroupGetRecords : GameMsgBase
	{
		public GameMsg_C2S_DanceGroupGetRecords() : base(GameMsgType.MSG_C2S_DanceGroupGetRecords)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
		
	}
	
	public class GameMsg_C2S_OpenDanceGroupActivity:GameMsgBase
	{		
		
		public GameMsg_C2S_OpenDanceGroupActivity() : base(GameMsgType.MSG_C2S_OpenDanceGroupActivity)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	
	/// <summary>
	/// Reply to a create request: a ushort result code, then a uint cooldown value.
	/// </summary>
	public class GameMsg_S2C_CreateDanceGroupResult : GameMsgBase
	{
		public ushort m_nResult;
		public uint m_nCDTime  ;
		
		
		public GameMsg_S2C_CreateDanceGroupResult() : base(GameMsgType.MSG_S2C_CreateDanceGroupResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nResult = DataIn.GetUShort();
			m_nCDTime = DataIn.GetUInt();
			return true;
		}
		
		/// <summary>
		/// Returns a new instance on each call, so replies decoded by separate calls never share
		/// state.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CreateDanceGroupResult();
		}
	}
	
	/// <summary>
	/// Reply to a join request. Unlike the create reply, its cooldown arrives as a float read with
	/// GetFloat.
	/// </summary>
	public class GameMsg_S2C_RequestEnterDanceGroupResult : GameMsgBase
	{
		public ushort m_nResult ;
		public float m_nApplyCDTime ;
		
		public GameMsg_S2C_RequestEnterDanceGroupResult() : base(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult)
		{
			
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nResult = DataIn.GetUShort();
			m_nApplyCDTime = DataIn.GetFloat();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestEnterDanceGroupResult();
		}
	}
	/// <summary>
	/// Reply to cancelling a join request; the ushort result is the whole payload.
	/// </summary>
	public class GameMsg_S2C_CancelRequestEnterDanceGroupResult : GameMsgBase
	{
		public  ushort m_nResult ;
		
		public GameMsg_S2C_CancelRequestEnterDanceGroupResult() : base(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult)
		{
			
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nResult = DataIn.GetUShort();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CancelRequestEnterDanceGroupResult();
		}
	}
	
	/// <summary>
	/// Tells the client it joined a group. The only field is that group's ID.
	/// </summary>
	public class GameMsg_S2C_EnterDanceGroupSuccess: GameMsgBase
	{
		public uint m_nGroupID;
		
		public GameMsg_S2C_EnterDanceGroupSuccess() : base(GameMsgType.MSG_S2C_EnterDanceGroupSuccess)
		{
			
		}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetUInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterDanceGroupSuccess();
		}
	}
	/// <summary>
	/// Reply to a group-info request; the payload decoded here is a single ushort result.
	/// </summary>
	public class GameMsg_S2C_GetDanceGroupInfoResult : GameMsgBase
	{
		public ushort m_nResult;
		
		public GameMsg_S2C_GetDanceGroupInfoResult() : base(GameMsgType.MSG_S2C_GetDanceGroupInfoResult)
		{
			
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nResult = DataIn.GetUShort();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetDanceGroupInfoResult();
		}
	}
}
