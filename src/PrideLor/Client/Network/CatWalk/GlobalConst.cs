/*
 * Defines the wire format of the catwalk room, backroom and show-battle messages. Request classes
 * override doEncode to write fields into a NetWriteBuffer, reply and notice classes override
 * doDecode to read them from a NetReadBuffer, and a static CreateMsg returns an empty instance to
 * decode into. Reads and writes are strictly sequential, so the order of calls inside each method
 * is the protocol: a read out of order shifts every later field. Helper records such as room info,
 * member, rank entry, battle player and round score decode themselves from the same buffer, so an
 * owning message can call them mid-stream. Repeated sections are a ushort count followed by that
 * many entries, and most decoders create no list or dictionary when the count is zero.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Gene;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// Full state of one room: scalar settings, the member list, device ids, which role uses which
    /// device and which roles are posing. Its doDecode runs inside the enter-room reply, in the
    /// middle of that message's stream.
    /// </summary>
    public class NewAmuseRoomWholeInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName;
        public string m_strRoomPwd;
        /// <summary>
        /// These defaults only matter before decoding; doDecode always overwrites both flags.
        /// </summary>
        public bool m_bHasPwd = false;
        public bool m_bHost = false;
        public byte m_nRoomScene;
        public byte m_nRoomCapacity;
        public byte m_nRoomType;

        /// <summary>
        /// Stays null, not empty, when the server sends zero members; the three collections below
        /// follow the same rule.
        /// </summary>
        public List<PrideLor.Client.Network.Amusement.AmusementPlayer> m_listPlayers;
        public List<short> m_listDevices;
        public Dictionary<uint, short> m_mapUsingDevice;
        public Dictionary<uint, byte> m_mapPosing;

        public NewAmuseRoomWholeInfo()
        {

        }

        /// <summary>
        /// Reads the room id, name, password, two flags and three single-byte settings. It then
        /// reads four counted sections: members, device ids, role-to-device pairs and role-to-pose
        /// pairs.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
	        m_bHasPwd = DataIn.GetBool();
	        m_bHost = DataIn.GetBool();

	        m_nRoomScene = DataIn.GetByte();
	        m_nRoomCapacity = DataIn.GetByte();
	        m_nRoomType = DataIn.GetByte();

	        // One ushort variable is reused as the count for all four sections, and each read
	        // replaces the previous count before its loop. The int index lets any count up to
	        // 65535 run fully.
	        ushort uMemberNum = DataIn.GetUShort();
	        if (uMemberNum > 0)
	        {
                m_listPlayers = new List<PrideLor.Client.Network.Amusement.AmusementPlayer>();
		        for (int i = 0; i < uMemberNum; ++i)
		        {
			        PrideLor.Client.Network.Amusement.AmusementPlayer tempPlayerInfo = new PrideLor.Client.Network.Amusement.AmusementPlayer();
                    // AmusementPlayer consumes its own bytes here, so the next player starts
                    // exactly where this one ended; list order is wire order.
                    tempPlayerInfo.DoDecode(DataIn);
                    m_listPlayers.Add(tempPlayerInfo);
			
		        }
	        }
	        uMemberNum = DataIn.GetUShort();
            if (uMemberNum > 0)
            {
                m_listDevices = new List<short>();
                for (int i = 0; i < uMemberNum; ++i)
                {
                    // Device ids arrive as bare shorts with no owner; which role holds a device
                    // comes only from m_mapUsingDevice.
                    m_listDevices.Add(DataIn.GetShort());
                }
            }
            uMemberNum = DataIn.GetUShort();
            if (uMemberNum > 0)
            {
                m_mapUsingDevice = new Dictionary<uint, short>();
                for (int i = 0; i < uMemberNum; ++i)
                {
                    uint key = DataIn.GetUInt();
                    short bId = DataIn.GetShort();

                    // Dictionary.Add throws if the server repeats a role id, and that stops
                    // decoding of everything after it in this room.
                    m_mapUsingDevice.Add(key, bId);
                }
            }
            //查询玩家是否已在摆Pose
            uMemberNum = DataIn.GetUShort();
            if (uMemberNum > 0)
            {
                m_mapPosing = new Dictionary<uint, byte>();
                for (int i = 0; i < uMemberNum; ++i)
                {
                    uint nkey = DataIn.GetUInt();
                    // The pose arrives as a four-byte int but is stored as a byte, keeping only
                    // the low 8 bits, so 300 becomes 44. All four bytes must still be read to keep
                    // later reads aligned.
                    int tmpNPose = DataIn.GetInt();

                    m_mapPosing.Add(nkey, (byte)tmpNPose);
                }
            }

        }
    }

    /// <summary>
    /// Short room record for a room list: id, name, password flag, scene, capacity and up to eight
    /// player sex bytes.
    /// </summary>
    public class NewAmuseRoomBriefInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName;
        public bool m_bHasPwd;

        public byte m_nRoomScene;
        public byte m_nRoomCapacity;
        /// <summary>
        /// Eight slots are allocated up front, so this is never null, and slots the server doesn't
        /// fill keep 0.
        /// </summary>
        public byte[] m_PlayerSex = new byte[8];

        public NewAmuseRoomBriefInfo()
        {
        }

        /// <summary>
        /// Virtual, so an override replaces this whole reading order unless it calls the base
        /// version first.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
	        m_strRoomName = DataIn.GetPerfixString();
	        m_bHasPwd = DataIn.GetBool();
	
            m_nRoomScene	= DataIn.GetByte();
	        m_nRoomCapacity = DataIn.GetByte();

	        // Counted like the other sections, but the bytes fill the fixed array instead of a new
	        // list.
	        ushort uSexNum = DataIn.GetUShort();
	        if (uSexNum > 0)
	        {
		        for (int i = 0; i < uSexNum; ++i)
		        {
			        byte nSex = DataIn.GetByte();
			        // Every byte is consumed even past the eighth, which keeps the buffer aligned.
			        // For example, a count of 10 reads 10 bytes, stores the first 8 and drops the
			        // last 2.
			        if (i < m_PlayerSex.Length)
			        {
				        m_PlayerSex[i] = nSex;
			        }
		        }
	        }
        }
    }

	/// <summary>
	/// No payload: the message type alone carries the request, so doEncode writes nothing and
	/// returns true.
	/// </summary>
	public class GameMsg_C2S_TShow_EnterBackroom :  GameMsgBase
	{
		public GameMsg_C2S_TShow_EnterBackroom() : base(GameMsgType.MSG_C2S_TShow_EnterBackroom) { }

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_TShow_EnterBackroomFail : GameMsgBase
	{
		public ETShowEnterBackroomFail m_eResult;

		public GameMsg_S2C_TShow_EnterBackroomFail() : base(GameMsgType.MSG_S2C_TShow_EnterBackroomFail) { }

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// One byte cast to the enum with no range check, so an unknown code becomes an enum
			// value with no named member.
			m_eResult = (ETShowEnterBackroomFail)DataIn.GetByte();
			return true;
		}

		/// <summary>
		/// Takes no arguments and keeps no state, so every call yields a separate, empty message
		/// for doDecode to fill.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_EnterBackroomFail();
		}
	}

    public class GameMsg_S2C_GroupAmuse_EnterRoomSuc : GameMsgBase
    {
        public NewAmuseRoomWholeInfo m_wholeInfo;

        public GameMsg_S2C_GroupAmuse_EnterRoomSuc() : base(GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new room object is built on every decode, so a reference kept from an earlier
            // message is not changed by this one.
            m_wholeInfo = new NewAmuseRoomWholeInfo();
            m_wholeInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_EnterRoomSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_EnterPlayer : GameMsgBase
    {
        public PrideLor.Client.Network.Amusement.AmusementPlayer m_playerInfo;

        public GameMsg_S2C_GroupAmuse_EnterPlayer() : base(GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_playerInfo = new PrideLor.Client.Network.Amusement.AmusementPlayer();
            // Same AmusementPlayer layout as an entry in the room's member list, so a joining
            // player decodes exactly like an existing one.
            m_playerInfo.DoDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_EnterPlayer();
        }
    }

    public class GameMsg_C2S_GroupAmuse_QuitRoom : GameMsgBase
    {
        /// <summary>
        /// Defaults to CatWalkBackStage unless the caller sets another target before sending. It is
        /// written as a single byte, so the enum value must fit in 0–255.
        /// </summary>
        public PrideLor.Client.Common.RoomQuitTo m_nQuitTo = RoomQuitTo.CatWalkBackStage;
        public GameMsg_C2S_GroupAmuse_QuitRoom() : base(GameMsgType.MSG_C2S_GroupAmuse_QuitRoom) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)this.m_nQuitTo);
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_QuitRoomSuc : GameMsgBase
    {
        public PrideLor.Client.Common.RoomQuitInfo m_QuitInfo;
        public GameMsg_S2C_GroupAmuse_QuitRoomSuc() : base(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Fills RoomQuitInfo field by field: the quit type and destination are kept as raw
            // bytes, not enums, and the kicked role id follows them.
            m_QuitInfo = new PrideLor.Client.Common.RoomQuitInfo();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitRoomSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_QuitRoomFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_GroupAmuse_QuitRoomFail() : base(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitRoomFail();
        }
    }

    public class GameMsg_S2C_GroupAmuse_QuitPlayer : GameMsgBase
    {
        public byte m_nQuitType;
        public uint m_nQuitRoleID;
        public uint m_nNewHostID;

        public string m_strRoomPwd;
        public GameMsg_S2C_GroupAmuse_QuitPlayer() : base(GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer) { }

        /// <summary>
        /// Fixed order: quit type, quitting role, new host id, then the room password string last.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            m_nQuitRoleID = DataIn.GetUInt();
            m_nNewHostID = DataIn.GetUInt();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitPlayer();
        }
    }

    public class GameMsg_C2S_GroupAmuse_KickPlayer : GameMsgBase
    {
        public uint m_nPlayerID;

        public GameMsg_C2S_GroupAmuse_KickPlayer() : base(GameMsgType.MSG_C2S_GroupAmuse_KickPlayer) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Only the target role's id is sent, as four bytes.
            DataOut.PutUInt(m_nPlayerID);

            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_KickPlayerFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_GroupAmuse_KickPlayerFail() : base(GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_KickPlayerFail();
        }
    }

    public class GameMsg_C2S_GroupAmuse_Posing : GameMsgBase
    {
        public byte m_nPoseId;

        public GameMsg_C2S_GroupAmuse_Posing() : base(GameMsgType.MSG_C2S_GroupAmuse_Posing) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The pose id is a byte here and in PosedSuc, while the room snapshot carries poses as
            // int and narrows them to byte.
            DataOut.PutByte(m_nPoseId);

            return true;
        }
    }

    public class GameMsg_C2S_GroupAmuse_CancelPosing : GameMsgBase
    {
        /// <summary>
        /// Cancelling carries no pose id; the message type alone identifies it.
        /// </summary>
        public GameMsg_C2S_GroupAmuse_CancelPosing() : base(GameMsgType.MSG_C2S_GroupAmuse_CancelPosing) { }

        public override bool doEncode(NetWriteBuffer DataOut)
	    {
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_PosedSuc : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nPoseID;
        public GameMsg_S2C_GroupAmuse_PosedSuc() : base(GameMsgType.MSG_S2C_GroupAmuse_PosedSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nPoseID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_PosedSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_PosedFail : GameMsgBase
    {
        public GroupAmusePosedFail m_nResult;
        public GameMsg_S2C_GroupAmuse_PosedFail() : base(GameMsgType.MSG_S2C_GroupAmuse_PosedFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Same unchecked byte-to-enum cast as the backroom failure result.
            m_nResult = (GroupAmusePosedFail)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_PosedFail();
        }
    }

    public class GameMsg_C2S_GroupAmuse_DoDevice : GameMsgBase
    {
        public short m_nDeviceID;
        public bool m_bLeave;

        public GameMsg_C2S_GroupAmuse_DoDevice() : base(GameMsgType.MSG_C2S_GroupAmuse_DoDevice) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Device id then leave flag. DoDeviceSuc returns the same pair preceded by the acting
            // role's id, and the flag tells joining from leaving.
            DataOut.PutShort(m_nDeviceID);
            DataOut.PutBool(m_bLeave);
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_DoDeviceSuc : GameMsgBase
    {
        public uint m_nRoleID;
        public short m_nDeviceID;
        public bool m_bLeave;
        public GameMsg_S2C_GroupAmuse_DoDeviceSuc() : base(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nDeviceID = DataIn.GetShort();
            m_bLeave = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_DoDeviceSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_DoDeviceFail : GameMsgBase
    {
        public string m_strError;
        public GameMsg_S2C_GroupAmuse_DoDeviceFail() : base(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_DoDeviceFail();
        }
    }

    public class GameMsg_C2S_TShowBackroom_GetList : GameMsgBase
    {
        public GameMsg_C2S_TShowBackroom_GetList() : base(GameMsgType.MSG_C2S_TShowBackroom_GetList) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /// <summary>
    /// Pairs a left and a right member. It has no decode logic, so both fields stay null until code
    /// assigns them.
    /// </summary>
    public class CatWalkAmuseMemberGroupInfo
    {
        public TShowMemberInfo m_MemberInfoLeft;
        public TShowMemberInfo m_MemberInfoRight;

        public CatWalkAmuseMemberGroupInfo()
        {

        }
    }
    /// <summary>
    /// Role id and name come from the stream. m_DanceGroupPos is not on the wire and is set only by
    /// the code that decodes the member list.
    /// </summary>
    public class TShowMemberInfo
    {
        public uint nRoleID;
        public string m_strRoleName;
        public byte m_DanceGroupPos;

        public TShowMemberInfo()
        {

        }

        /// <summary>
        /// Reads only id and name; m_DanceGroupPos keeps its default 0 unless the caller sets it.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
        }
    }



    public class GameMsg_S2C_TShowBackroom_GetListRes : GameMsgBase
    {
        public uint m_nLeaderID;
        public List<TShowMemberInfo> m_listMember;

        public GameMsg_S2C_TShowBackroom_GetListRes() : base(GameMsgType.MSG_S2C_TShowBackroom_GetListRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The leader id precedes the member count and is needed to mark the leader while the
            // members are read.
            m_nLeaderID = DataIn.GetUInt();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listMember = new List<TShowMemberInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    TShowMemberInfo info = new TShowMemberInfo();
                    info.doDecode(DataIn);
                    // A member whose id equals the leader id gets m_DanceGroupPos 4, and every
                    // other member stays at 0. If no member matches, none is marked; if several
                    // share the id, all are.
                    if (m_nLeaderID == info.nRoleID)
                    {
                        info.m_DanceGroupPos = 4;
                    }
                    m_listMember.Add(info);
                }
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShowBackroom_GetListRes();
        }
    }

    public class GameMSG_C2S_TShow_GetTopList : GameMsgBase
    {
        public GameMSG_C2S_TShow_GetTopList() : base(GameMsgType.MSG_C2S_TShow_GetTopList) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class TShowTopInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public bool m_isBoy;
        public short m_nAddition;

        public TShowTopInfo()
        {

        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            // Sex arrives as a byte, and only 1 decodes as true; 0, 2 or any other value gives
            // false.
            m_isBoy = DataIn.GetByte() == 1;
            m_nAddition = DataIn.GetShort();
            return true;
        }
    }

    public class GameMSG_S2C_TShow_GetTopListRes : GameMsgBase
    {
        public byte m_nMyRank;
        public List<TShowTopInfo> m_listTopInfos;

        public GameMSG_S2C_TShow_GetTopListRes() : base(GameMsgType.MSG_S2C_TShow_GetTopListRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Own rank is a single byte, read before the entry count, so it lies in 0–255.
            m_nMyRank = DataIn.GetByte();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listTopInfos = new List<TShowTopInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    TShowTopInfo info = new TShowTopInfo();
                    info.doDecode(DataIn);
                    m_listTopInfos.Add(info);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_TShow_GetTopListRes();
        }
    }

    public class GameMsg_C2S_TShow_GetPhotoInfo : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetPhotoInfo() : base(GameMsgType.MSG_C2S_TShow_GetPhotoInfo) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetPhotoInfoRes : GameMsgBase
    {
        public bool m_isWin;
        /// <summary>
        /// Null when the count is zero. Gene dictionaries are attached to these entries only after
        /// the whole list is read.
        /// </summary>
        public List<CatWalkBattlePlayerInfo> m_listTopFightPlayers;

        public GameMsg_S2C_TShow_GetPhotoInfoRes() : base(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_isWin = DataIn.GetBool();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listTopFightPlayers = new List<CatWalkBattlePlayerInfo>();
                for (int i = 0; i < nCount; ++i)
                {
                    CatWalkBattlePlayerInfo info = new CatWalkBattlePlayerInfo();
                    info.doDecode(DataIn);
                    m_listTopFightPlayers.Add(info);
                }
            }
            // Second section: one gene dictionary per player, in the same order as
            // m_listTopFightPlayers, each prefixed by its own ushort count.
            ushort nCount1 = DataIn.GetUShort();
            if (nCount1 > 0)
            {
                for (int i1 = 0; i1 < nCount1; ++i1)
                {
                    ushort nCount2 = DataIn.GetUShort();
                    if (nCount2 > 0)
                    {
                        // A fresh dictionary per player, so no two players share one set of genes.
                        Dictionary<ushort, GeneData> dicGeneData = new Dictionary<ushort, GeneData>();
                        for (int i2 = 0; i2 < nCount2; ++i2)
                        {
                            ushort uGeneType = DataIn.GetUShort();
                            GeneData geneData = new GeneData();
                            geneData.doDecode(DataIn);
                            // Keyed by gene type, so a type repeated within one player's set makes
                            // Dictionary.Add throw.
                            dicGeneData.Add(uGeneType, geneData);
                        }
                        // Pairing is by index: dictionary i1 goes to player i1. Dictionaries
                        // beyond the player count are still read, which keeps the stream aligned,
                        // and are then dropped. A player whose gene count is zero keeps
                        // m_dicGeneData null; for example, counts 2 and 0 leave the second
                        // player's field null.
                        if (m_listTopFightPlayers != null && i1 < m_listTopFightPlayers.Count)
                        {
                            m_listTopFightPlayers[i1].m_dicGeneData = dicGeneData;
                        }

                    }
                }
            }



            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetPhotoInfoRes();
        }
    }


    /// <summary>
    /// A player as shown in a battle: identity, sex, outfit group and optional genes. doDecode
    /// fills only the first four, and the owning message fills m_dicGeneData later from a separate
    /// section.
    /// </summary>
    public class CatWalkBattlePlayerInfo
    {
        public uint m_nRoleID;
        public bool m_isBoy;
        public string m_strName;
        public TShowClothGroup m_ClothGroup;
        public Dictionary<ushort, GeneData> m_dicGeneData;

        public float m_nCurScore;  // 仅用于客户端使用

        public CatWalkBattlePlayerInfo()
        {

        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            // Only the value 1 means boy; any other byte decodes as false.
            m_isBoy = DataIn.GetByte() == 1;
            m_strName = DataIn.GetPerfixString();
            m_ClothGroup = new TShowClothGroup();
            // TShowClothGroup reads its own bytes straight after the name, so the outfit layout
            // must match the server exactly.
            m_ClothGroup.doDecode(DataIn);
        }
    }


    public class GameMsg_S2C_TShow_NotifyEnterBackroom : GameMsgBase
    {
        public GameMsg_S2C_TShow_NotifyEnterBackroom() : base(GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom) { }

        /// <summary>
        /// Nothing to read; the arrival of the message is the whole notice.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyEnterBackroom();
        }
    }

    public class GameMsg_S2C_TShow_StartFighting : GameMsgBase
    {
        public byte m_nMyRound;

        public uint m_nDanceGroupA;
        public uint m_nDanceGroupB;
        public ushort m_nGroupABadge;
        public ushort m_nGroupBBadge;
        public byte m_nGroupAWinCount;
        public byte m_nGroupBWinCount;
        public string m_strDanceGroupNameA;
        public string m_strDanceGroupNameB;

        public uint m_nBaseScore;
        public uint m_nClickScore;
        public uint m_nLikedScore;
        public uint m_nComboScore;
        public byte m_nLikedCount;
        public byte m_nMaxLikeNum;
        public uint m_nLikedClickCD;
        public uint m_nLikedMessageCD;
        public uint m_nLastLikeTime;
        public uint m_nLastCalledTime;

        public GameMsg_S2C_TShow_StartFighting() : base(GameMsgType.MSG_S2C_TShow_StartFighting) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMyRound = DataIn.GetByte();

            m_nDanceGroupA = DataIn.GetUInt();
            m_nDanceGroupB = DataIn.GetUInt();

            m_nGroupABadge = DataIn.GetUShort();
            m_nGroupBBadge = DataIn.GetUShort();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();
            m_strDanceGroupNameA = DataIn.GetPerfixString();
            m_strDanceGroupNameB = DataIn.GetPerfixString();

            // Wire order differs from declaration order: combo score is read before liked score.
            // Swapping these two reads would exchange the two values without any error.
            m_nBaseScore = DataIn.GetUInt();
            m_nClickScore = DataIn.GetUInt();
            m_nComboScore = DataIn.GetUInt();
            m_nLikedScore = DataIn.GetUInt();
            m_nLikedCount = DataIn.GetByte();
            m_nMaxLikeNum = DataIn.GetByte();
            // Two cooldowns and two last-action times follow the like counters as four uints;
            // their units are not interpreted here.
            m_nLikedClickCD = DataIn.GetUInt();
            m_nLikedMessageCD = DataIn.GetUInt();
            m_nLastLikeTime = DataIn.GetUInt();
            m_nLastCalledTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_StartFighting();
        }
    }

    public class GameMsg_S2C_TShow_LoadingTimeout : GameMsgBase
    {
        public uint m_nRoleID;
        public GameMsg_S2C_TShow_LoadingTimeout() : base(GameMsgType.MSG_S2C_TShow_LoadingTimeout) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_LoadingTimeout();
        }
    }

    public class GameMsg_S2C_TShow_EndFighting : GameMsgBase
    {
        public uint m_nGroupAID;
        public uint m_nGroupBID;
        public byte m_nGroupAWinCount;
        public byte m_nGroupBWinCount;

        public GameMsg_S2C_TShow_EndFighting() : base(GameMsgType.MSG_S2C_TShow_EndFighting) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupAID = DataIn.GetUInt();
            m_nGroupBID = DataIn.GetUInt();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_EndFighting();
        }
    }

    public class GameMsg_C2S_TShow_RequestFightData : GameMsgBase
    {
        public GameMsg_C2S_TShow_RequestFightData() : base(GameMsgType.MSG_C2S_TShow_RequestFightData) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_RequestFightDataRes : GameMsgBase
    {
        public bool m_bPlayOff;
        public byte m_nCurrentRound;
        public uint m_nGroupAID;
        public uint m_nGroupBID;
        public byte m_nGroupAWinCount;
        public byte m_nGroupBWinCount;

        public CatWalkBattlePlayerInfo m_PlayerInfoA;
        public CatWalkBattlePlayerInfo m_PlayerInfoB;
        public List<uint> m_listOnlineRole;

        public GameMsg_S2C_TShow_RequestFightDataRes() : base(GameMsgType.MSG_S2C_TShow_RequestFightDataRes) { }

        /// <summary>
        /// Both players' base records come before either gene section. The stream is flags and ids,
        /// player A, player B, A's genes, B's genes, then the online role list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bPlayOff = DataIn.GetBool();
            m_nCurrentRound = DataIn.GetByte();
            m_nGroupAID = DataIn.GetUInt();
            m_nGroupBID = DataIn.GetUInt();
            m_nGroupAWinCount = DataIn.GetByte();
            m_nGroupBWinCount = DataIn.GetByte();

            m_PlayerInfoA = new CatWalkBattlePlayerInfo();
            m_PlayerInfoA.doDecode(DataIn);

            m_PlayerInfoB = new CatWalkBattlePlayerInfo();
            m_PlayerInfoB.doDecode(DataIn);

            // Zero leaves player A's m_dicGeneData null; the same holds for B below.
            ushort dicCountA = DataIn.GetUShort();
            if (dicCountA > 0)
            {
                m_PlayerInfoA.m_dicGeneData = new Dictionary<ushort, GeneData>();
                for (int i = 0; i < dicCountA; ++i)
                {
                    ushort uGeneType = DataIn.GetUShort();
                    GeneData geneData = new GeneData();
                    geneData.doDecode(DataIn);
                    m_PlayerInfoA.m_dicGeneData.Add(uGeneType, geneData);
                }
            }

            ushort dicCountB = DataIn.GetUShort();
            if (dicCountB > 0)
            {
                m_PlayerInfoB.m_dicGeneData = new Dictionary<ushort, GeneData>();
                for (int i = 0; i < dicCountB; ++i)
                {
                    ushort uGeneType = DataIn.GetUShort();
                    GeneData geneData = new GeneData();
                    geneData.doDecode(DataIn);
                    m_PlayerInfoB.m_dicGeneData.Add(uGeneType, geneData);
                }
            }

            // Online role ids as plain uints; the list stays null when none are sent.
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listOnlineRole = new List<uint>();
                for (int i = 0; i < nCount; ++i)
                {
                    m_listOnlineRole.Add(DataIn.GetUInt());
                }
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestFightDataRes();
        }
    }

    public class GameMsg_C2S_TShow_SyncRoleScore : GameMsgBase
    {
        public byte m_nTimes;
        public List<byte> m_listRound;

        public GameMsg_C2S_TShow_SyncRoleScore() : base(GameMsgType.MSG_C2S_TShow_SyncRoleScore) { }

        /// <summary>
        /// Requires m_listRound to be non-null, and its count must fit a ushort. For example, times
        /// 2 with rounds [1,3] writes 2, then count 2, then 1 and 3.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nTimes);
            DataOut.PutUShort((ushort)(m_listRound.Count));
            for (int i = 0; i < m_listRound.Count; ++i)
            {
                DataOut.PutByte(m_listRound[i]);
            }
            return true;
        }
    }

    public class GameMsg_S2C_TShow_NotifyRoleScore : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nTimes;
        public List<byte> m_listRound;

        public GameMsg_S2C_TShow_NotifyRoleScore() : base(GameMsgType.MSG_S2C_TShow_NotifyRoleScore) { }

        /// <summary>
        /// Mirrors the sync request with the scoring role's id in front. A zero count leaves
        /// m_listRound null rather than empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nTimes = DataIn.GetByte();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_listRound = new List<byte>();
                for (int i = 0; i < nCount; ++i)
                {
                    byte nIndex = DataIn.GetByte();
                    m_listRound.Add(nIndex);
                }
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyRoleScore();
        }
    }

    /// <summary>
    /// One side's round result as four uints. The total is read as sent, not computed from the beat
    /// and like scores.
    /// </summary>
    public class TShowRoundScore
    {
        public uint m_nRoleID;
        public uint m_nBeatScore;
        public uint m_nLikeScore;
        public uint m_nTotalScore;
        public TShowRoundScore()
        {

        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nBeatScore = DataIn.GetUInt();
            m_nLikeScore = DataIn.GetUInt();
            m_nTotalScore = DataIn.GetUInt();
            return true;
        }
    }

    public class GameMsg_S2C_TShow_NotifyRoundScore : GameMsgBase
    {
        public uint m_nWinGroupID;
        public TShowRoundScore m_scoreA;
        public TShowRoundScore m_scoreB;

        public GameMsg_S2C_TShow_NotifyRoundScore() : base(GameMsgType.MSG_S2C_TShow_NotifyRoundScore) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Winner id first, then A's and B's round records, sixteen bytes each.
            m_nWinGroupID = DataIn.GetUInt();
            m_scoreA = new TShowRoundScore();
            m_scoreA.doDecode(DataIn);
            m_scoreB = new TShowRoundScore();
            m_scoreB.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyRoundScore();
        }
    }

    public class GameMsg_C2S_TShow_Like : GameMsgBase
    {
        public GameMsg_C2S_TShow_Like() : base(GameMsgType.MSG_C2S_TShow_Like) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
	        return true;
        }
    }

    public class GameMsg_S2C_TShow_NotifyLike : GameMsgBase
    {
        public uint m_nLikedRoleID;
        public GameMsg_S2C_TShow_NotifyLike() : base(GameMsgType.MSG_S2C_TShow_NotifyLike) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLikedRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyLike();
        }
    }
    public class GameMsg_C2S_TShow_Called : GameMsgBase
    {
        public GameMsg_C2S_TShow_Called() : base(GameMsgType.MSG_C2S_TShow_Called) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_ExitFighting : GameMsgBase
    {
        /// <summary>
        /// Encodes no body; only the message type is sent.
        /// </summary>
        public GameMsg_S2C_TShow_ExitFighting() : base(GameMsgType.MSG_C2S_TShow_ExitFighting) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_NotifyCalled : GameMsgBase
    {
        public GameMsg_S2C_TShow_NotifyCalled() : base(GameMsgType.MSG_S2C_TShow_NotifyCalled) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyCalled();
        }
    }

    public class GameMsg_C2S_TShow_SyncLoading : GameMsgBase
    {
        /// <summary>
        /// Loading progress as one byte; nothing here limits it to 0–100.
        /// </summary>
        public byte m_nLoadingPercent;

        public GameMsg_C2S_TShow_SyncLoading() : base(GameMsgType.MSG_C2S_TShow_SyncLoading) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLoadingPercent);
            return true;
        }
    }
}
