/*
 * Request and result message classes for team shows. Each C2S class encodes a request body, often
 * empty, and each S2C class decodes the matching result. Results usually begin with a one-byte
 * result code cast to a feature-specific enum, and their static CreateMsg factories build empty
 * instances for the receiving side to fill. Several decoders leave a list or dictionary field null
 * when the incoming count is zero or the result is not a success. Consumers therefore need a null
 * check and cannot rely on getting an empty collection.
 */
using System;                     
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
	//! 请求对方队伍名称
	public class GameMsg_C2S_TShow_RequestEnemyName : GameMsgBase
	{
		public GameMsg_C2S_TShow_RequestEnemyName()
			: base( GameMsgType.MSG_C2S_TShow_RequestEnemyName )
		{
		}

		/// <summary>
		/// The request has no body, so the message type alone carries the meaning.
		/// </summary>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{return true;}
	};

	//! 请求对方队伍名称结果
	public class GameMsg_S2C_TShow_RequestEnemyName : GameMsgBase
	{
		public GameMsg_S2C_TShow_RequestEnemyName()
			: base( GameMsgType.MSG_S2C_TShow_RequestEnemyNameRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// The enemy name is read after the result byte whatever that result was.
			m_eResult = (ETShowRequestEnemyNameRes)DataIn.GetByte();
			m_strEnemyName = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_RequestEnemyName();
		}

		//! 错误码
		public ETShowRequestEnemyNameRes m_eResult;
		//! 敌对队伍名称
		public string m_strEnemyName;
	};
	
	//! 请求队伍当前衣服总数
	public class GameMsg_C2S_TShow_RequestClothCount : GameMsgBase
	{
		public GameMsg_C2S_TShow_RequestClothCount()
			: base( GameMsgType.MSG_C2S_TShow_RequestClothCount )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{return true;}
	};
	
	//! 请求队伍当前衣服总数结果
	public class GameMsg_S2C_TShow_RequestClothCountRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_RequestClothCountRes()
			: base( GameMsgType.MSG_S2C_TShow_RequestClothCountRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_nResult = (ETShowRequestClothCountRes)DataIn.GetByte();
			// Two signed 16-bit counts follow the result byte, ours first and then the enemy's.
			m_nOurCount = DataIn.GetShort();
			m_nEnemyCount = DataIn.GetShort();	
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_RequestClothCountRes();
		}

		//! 错误码
		public ETShowRequestClothCountRes m_nResult;
		//! 我方衣服总数
		public Int16 m_nOurCount;
		//! 敌方衣服总数
		public Int16 m_nEnemyCount; 
	};

	//! 请求队伍列表
	public class GameMsg_C2S_TShow_RequestTeamList : GameMsgBase
	{
		public GameMsg_C2S_TShow_RequestTeamList()
			: base( GameMsgType.MSG_C2S_TShow_RequestTeamList )
		{
		}

		/// <summary>
		/// A null list is written as a zero count, so the server receives the same bytes for null
		/// and for an empty list.
		/// </summary>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			if( m_listClientTeams != null )
			{
				DataOut.PutUShort( (ushort)m_listClientTeams.Count );
				for( int i = 0; i < m_listClientTeams.Count; ++i )
				{
					DataOut.PutUInt( m_listClientTeams[i] );
				}
			}
			else
			{
				DataOut.PutUShort( 0 );
			}
			return true;
		}

		//! 当前客户端已经加载好的数据TeamID
		public List<UInt32> m_listClientTeams;
	};

	//! 请求队伍列表结果
	public class GameMsg_S2C_TShow_RequestTeamListRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_RequestTeamListRes()
			: base( GameMsgType.MSG_S2C_TShow_RequestTeamListRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowRequestTeamListRes)DataIn.GetByte();
			// On any non-success result, decoding stops right after the code. m_hasTeam stays
			// false, m_nMyTeamID stays 0 and m_dicCreateTime stays null.
			if( ETShowRequestTeamListRes.RequestTeamListRes_Success != m_eResult )
			{
				return true;
			}

			m_hasTeam = DataIn.GetBool(); 
			m_nMyTeamID = DataIn.GetUInt();
			ushort num = DataIn.GetUShort();
			// The dictionary is created only when num is above zero, so a successful reply with no
			// entries also leaves it null.
			if( num > 0 )
			{
				m_dicCreateTime = new Dictionary<uint, uint>();
				for( int i = 0; i < num; ++i )
				{
					uint teamId = DataIn.GetUInt();
					uint createTime = DataIn.GetUInt();
					// Dictionary.Add throws on a repeated key, so the reply must list each team id
					// only once.
					m_dicCreateTime.Add(teamId, createTime);
				}
			}

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_RequestTeamListRes();
		}

		//! 错误码
		public ETShowRequestTeamListRes m_eResult;
		//! 是否有队伍
		public bool m_hasTeam;
		//! 自己所在队伍ID
		public UInt32 m_nMyTeamID;
		//! 队伍是否更改过
		public Dictionary<UInt32, UInt32> m_dicCreateTime;
	};

	//! 创建队伍
	public class GameMsg_C2S_TShow_CreateTeam : GameMsgBase
	{
		public GameMsg_C2S_TShow_CreateTeam()
			: base( GameMsgType.MSG_C2S_TShow_CreateTeam )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{return true;}
	};

	//! 创建队伍结果
	public class GameMsg_S2C_TShow_CreateTeamRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_CreateTeamRes()
			: base( GameMsgType.MSG_S2C_TShow_CreateTeamRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowCreateTeamRes)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_CreateTeamRes();
		}

		//! 错误码
		public ETShowCreateTeamRes m_eResult;
	};

    //! 衣服组的玩家资料
	public class TShowPlayerClothGroupProfile
	{
		public TShowPlayerClothGroupProfile()
		{
		}

		/// <summary>
		/// Field order: uint role id, one byte for gender (only the value 1 sets m_isBoy true),
		/// short count, int score, then the prefixed name. Decoding always overwrites the default
		/// m_isBoy value of true.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_isBoy = DataIn.GetByte() == 1;
			m_nCount = DataIn.GetShort();
			m_nScore = DataIn.GetInt();
			m_strName = DataIn.GetPerfixString();
		}

		//! 角色ID
		public uint m_nRoleID;
		//! 衣服上传数目
		public short m_nCount;
		//! 当前总评分
		public int m_nScore;
		//! 角色名字
		public string m_strName;
        //! 是不是男的
        public bool m_isBoy = true;
	};
    
    //! 请求队伍衣服组
	public class GameMsg_C2S_TShow_RequestTeamClothGroup : GameMsgBase
	{
		public GameMsg_C2S_TShow_RequestTeamClothGroup()
			: base( GameMsgType.MSG_C2S_TShow_RequestTeamClothGroup )
		{
		}

		/// <summary>
		/// Uses the same null-as-zero-count encoding as the team list request.
		/// </summary>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			if(m_listTeams == null)
			{
				DataOut.PutUShort(0);
			}
			else
			{
				DataOut.PutUShort( (ushort)m_listTeams.Count );
				for( int i = 0; i < m_listTeams.Count; ++i )
				{
					DataOut.PutUInt( m_listTeams[i] );
				}
			}
			
			return true;
		}

		//! 队伍（自己、对方也不知道是那个）
		public List<UInt32> m_listTeams;
	};

	//! 请求队伍衣服组结果
	public class GameMsg_S2C_TShow_RequestTeamClothGroupRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_RequestTeamClothGroupRes()
			: base( GameMsgType.MSG_S2C_TShow_RequestTeamClothGroupRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowRequestTeamClothGroupRes)DataIn.GetByte();
			// The team id list is read before the result is checked, so it is filled even on
			// failure. On failure the player section that follows is not read.
			ushort num = DataIn.GetUShort();
			if( num > 0 )
			{
				m_listTeams = new List<uint>();
				for( int i = 0; i < num; ++i )
				{
					m_listTeams.Add( DataIn.GetUInt() );
				}
			}
			if( ETShowRequestTeamClothGroupRes.RequestTeamClothGroupRes_Success != m_eResult )
			{
				return true;
			}

			// num is reused here for the second count, which is the number of team entries.
			num = DataIn.GetUShort();
			if( num > 0 )
			{
				m_dicPlayers = new Dictionary<uint, List<TShowPlayerClothGroupProfile>>();
				for( int i = 0; i < num; ++i )
				{
					uint teamID = DataIn.GetUInt();
					// A team whose player count is zero maps to null, not to an empty list.
					List<TShowPlayerClothGroupProfile> listPlayers = null;
					ushort playerCount = DataIn.GetUShort();
					if( playerCount > 0 )
					{
						listPlayers = new List<TShowPlayerClothGroupProfile>();
						for( int j = 0; j < playerCount; ++j )
						{
							TShowPlayerClothGroupProfile p = new TShowPlayerClothGroupProfile();
							p.doDecode( DataIn );
							listPlayers.Add( p );
						}
					}
					// A repeated team id in the reply makes Dictionary.Add throw.
					m_dicPlayers.Add( teamID, listPlayers );
				}
			}

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_RequestTeamClothGroupRes();
		}

		//! 错误码
		public ETShowRequestTeamClothGroupRes m_eResult;
		//! 请求返回的队伍名称列表
		public List<UInt32> m_listTeams;
		//! 返回的队伍玩家资料列表
		public Dictionary<UInt32, List<TShowPlayerClothGroupProfile>> m_dicPlayers;
	};
    
    
	//! 进入队伍
	public class GameMsg_C2S_TShow_EnterTeam : GameMsgBase
	{
		public GameMsg_C2S_TShow_EnterTeam()
			: base( GameMsgType.MSG_C2S_TShow_EnterTeam )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// The body is just the target team id.
			DataOut.PutUInt( m_nTeamID );
			return true;
		}

		//! 队伍ID
		public UInt32 m_nTeamID;
	};

	//! 进入队伍结果
	public class GameMsg_S2C_TShow_EnterTeamRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_EnterTeamRes()
			: base( GameMsgType.MSG_S2C_TShow_EnterTeamRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowEnterTeamRes)DataIn.GetByte();
		    // The team id is read after the result byte whatever that result was.
		    m_nTeamID = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_EnterTeamRes();
		}

		//! 错误码
		public ETShowEnterTeamRes m_eResult;
		//! 队伍ID
		public UInt32 m_nTeamID;
	};

	//! 退出队伍
	public class GameMsg_C2S_TShow_ExitTeam : GameMsgBase
	{
		public GameMsg_C2S_TShow_ExitTeam()
			: base( GameMsgType.MSG_C2S_TShow_ExitTeam )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{return true;}
	};

	//! 退出队伍结果
	public class GameMsg_S2C_TShow_ExitTeamRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_ExitTeamRes()
			: base( GameMsgType.MSG_S2C_TShow_ExitTeamRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowExitTeamRes)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_ExitTeamRes();
		}

		//! 错误码
		public ETShowExitTeamRes m_eResult;
	};
    
    //! 踢队伍成员
	public class GameMsg_C2S_TShow_KickTeamMember : GameMsgBase
	{
		public GameMsg_C2S_TShow_KickTeamMember()
			: base( GameMsgType.MSG_C2S_TShow_KickTeamMember )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// The body is just the role id of the member to remove.
			DataOut.PutUInt( m_nRoleID );
			return true;
		}

		//! 想踢的人
		public UInt32 m_nRoleID;
	};

	//! 踢队伍成员结果
	public class GameMsg_S2C_TShow_KickTeamMemberRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_KickTeamMemberRes()
			: base( GameMsgType.MSG_S2C_TShow_KickTeamMemberRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowKickTeamMemberRes)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_KickTeamMemberRes();
		}

		//! 错误码
		public ETShowKickTeamMemberRes m_eResult;
	};

	//! 插入衣服组
	public class GameMsg_C2S_TShow_InsertClothGroup : GameMsgBase
	{
		public GameMsg_C2S_TShow_InsertClothGroup()
			: base( GameMsgType.MSG_C2S_TShow_InsertClothGroup )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// The body comes entirely from TShowClothGroup.DoEncode, so m_clothGroup must be
			// assigned before encoding.
			m_clothGroup.DoEncode(DataOut);
			return true;
		}

		//! 衣服组
		public TShowClothGroup m_clothGroup;
	};

	//! 插入衣服组结果
	public class GameMsg_S2C_TShow_InsertClothGroupRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_InsertClothGroupRes()
			: base( GameMsgType.MSG_S2C_TShow_InsertClothGroupRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowInsertClothGroupRes)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_InsertClothGroupRes();
		}

		//! 错误码
		public ETShowInsertClothGroupRes m_eResult;
	};

	//! 更新衣服组
	public class GameMsg_C2S_TShow_UpdateClothGroup : GameMsgBase
	{
		public GameMsg_C2S_TShow_UpdateClothGroup()
			: base( GameMsgType.MSG_C2S_TShow_UpdateClothGroup )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// As with insert, m_clothGroup must be assigned before encoding.
			m_clothGroup.DoEncode(DataOut);
			return true;
		}

        //! 要更新的衣服组
		public TShowClothGroup m_clothGroup;
	};
    
    //! 更新衣服组结果
	public class GameMsg_S2C_TShow_UpdateClothGroupRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_UpdateClothGroupRes()
			: base( GameMsgType.MSG_S2C_TShow_UpdateClothGroupRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{	
			m_nResult = (ETShowUpdateClothGroupRes)DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_UpdateClothGroupRes();
		}

		//! 错误码
		public ETShowUpdateClothGroupRes m_nResult;
	};
    
	//!  删除衣服组
	public class GameMsg_C2S_TShow_DeleteClothGroup : GameMsgBase
	{
		public GameMsg_C2S_TShow_DeleteClothGroup()
			: base( GameMsgType.MSG_C2S_TShow_DeleteClothGroup )
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			// m_listGroups must be assigned before encoding. Each group id is written as a single
			// byte after a ushort count.
			DataOut.PutUShort( (ushort)m_listGroups.Count );
			for( int i = 0; i < m_listGroups.Count; ++i )
			{
				DataOut.PutByte( m_listGroups[i] );
			}
			return true;
		}

		//! 要删除的衣服组列表
		public List<Byte> m_listGroups;
	};

	//!  删除衣服组结果
	public class GameMsg_S2C_TShow_DeleteClothGroupRes : GameMsgBase
	{
		public GameMsg_S2C_TShow_DeleteClothGroupRes()
			: base( GameMsgType.MSG_S2C_TShow_DeleteClothGroupRes )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_eResult = (ETShowDeleteClothGroupRes)DataIn.GetByte();
			// The group id list is read whatever the result was, and it stays null when the count
			// is zero.
			ushort num = DataIn.GetUShort();
			if( num > 0 )
			{
				m_listGroups = new List<Byte>();
				for( int i = 0; i < num; ++i )
				{
					m_listGroups.Add( DataIn.GetByte() );
				}
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_DeleteClothGroupRes();
		}

		//! 错误码
		public ETShowDeleteClothGroupRes m_eResult;
		//! 会删除衣服组列表
		public List<Byte> m_listGroups;
	};

	//! 因为以前存在的相同组换成VIP衣服或普通衣服服务器删除了以前的组
	public class GameMsg_S2C_TShow_DeleteClothGroupByVIP : GameMsgBase
	{
		public GameMsg_S2C_TShow_DeleteClothGroupByVIP()
			: base( GameMsgType.MSG_S2C_TShow_DeleteClothGroupByVIP )
		{
		}

		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// This message has no result code, only a ushort-counted list of group ids, which
			// stays null when the count is zero.
			ushort num = DataIn.GetUShort();
			if( num > 0 )
			{
				m_listDeleteGroups = new List<Byte>();
				for( int i = 0; i < num; ++i )
				{
					m_listDeleteGroups.Add( DataIn.GetByte() );
				}
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_DeleteClothGroupByVIP();
		}

		//! 删除的衣服组列表
		public List<Byte> m_listDeleteGroups;
	};
}
