/*
 * Holds the current room as static state: each Serialize variant wipes the previous room through
 * BeginRoom and Clear, then fills settings, chosen music, position states and players, and later
 * room messages adjust players, hosts, teams and marks in place. Dancers are kept by position in a
 * dictionary, audience in a list searched by position or role id, and live-room operators in a
 * separate list that AllPlayers, and so most lookups and bulk updates, leave out. PrepareRoom sets
 * the music and stage of a match and resets marks, CreateAllRoomPlayer then makes the dancers'
 * characters, ResetRoom returns to the room afterwards, and QuitRoom or DestroyRoom tears
 * everything down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// The room the player is in: its settings, the chosen and the playing music, the players at
    /// their positions (dancers and audience), the state of each position, the teams, and the
    /// marks of the match. Filled from the room messages; one room at a time.
    /// </summary>
    public static class RoomData
    {
        /// <summary>
        /// Sizes of the two position-state arrays and the number of positions the by-position loops
        /// (SyncMark, GetRoomDancers, CreateAllRoomPlayer) walk; a player stored at a position
        /// outside 0..3 is still kept but never visited by those loops.
        /// </summary>
        public const int MaxDancerCount = 4;
        public const int MaxAudienceCount = 4;

        /// <summary>
        /// Keyed by position, so at most one dancer per position; a second dancer added at the same
        /// position replaces the first entry.
        /// </summary>
        private static Dictionary<int, RoomPlayerData> s_Dancers = new Dictionary<int, RoomPlayerData>();
        /// <summary>
        /// Kept in arrival order; positions are not unique here, so lookups scan the list (see
        /// FindAudience and GetDataByPos).
        /// </summary>
        private static List<RoomPlayerData> s_Audience = new List<RoomPlayerData>();
        /// <summary>
        /// Filled only by the live-room Serialize and kept outside AllPlayers, so host changes,
        /// state syncs, marks and character handling never reach operators; only Me,
        /// SearchLiveRoomPlayer and the operator checks read it.
        /// </summary>
        private static List<RoomPlayer> s_Operators = new List<RoomPlayer>();
        /// <summary>
        /// One state per position, reset to Open by Clear; positions a server array does not cover
        /// stay Open.
        /// </summary>
        private static RoomPosState[] s_DancerPosState = new RoomPosState[MaxDancerCount];
        private static RoomPosState[] s_AudiencePosState = new RoomPosState[MaxAudienceCount];
        /// <summary>
        /// One entry per heart-beat team id; a later entry for the same team replaces the earlier
        /// one.
        /// </summary>
        private static Dictionary<byte, HeartBeatMarkInfo> s_HeartBeatMark = new Dictionary<byte, HeartBeatMarkInfo>();
        /// <summary>
        /// Indexed by the team colour's numeric value and zeroed by Clear.
        /// </summary>
        private static uint[] s_TeamScore = new uint[(int)RoomTeamColor.MAX];
        /// <summary>
        /// Not reset by Clear, so QuitTips can still give the reason after QuitRoom has destroyed
        /// the room.
        /// </summary>
        private static RoomQuitType s_LastQuitType = RoomQuitType.None;
        /// <summary>
        /// Raised by PrepareCurtain, lowered by ReleaseCurtain or DestroyRoom.
        /// </summary>
        private static bool s_bCurtain = false;

        #region room settings

        /// <summary>
        /// 0 for the rooms built without a server id: challenge, big mama and fairy.
        /// </summary>
        public static uint RoomID { get; private set; }
        public static string RoomName { get; private set; }
        public static string RoomPwd { get; private set; }
        public static bool HasPwd { get; private set; }
        public static CreateRoomType RoomType { get; private set; }
        public static byte RoomColor { get; set; }
        public static LiveRoomStatus RoomStatus { get; private set; }
        public static RoomDanceMode DanceMode { get; private set; }
        /// <summary>
        /// Reset to Dancer by Clear; only the live-room Serialize and ChangeType set it, so other
        /// room kinds leave it at Dancer.
        /// </summary>
        public static RoleRoomType SelfRoomType { get; private set; }
        public static bool OpenVote { get; private set; }
        public static bool UseDefaultCloth { get; private set; }
        /// <summary>
        /// Only the plain room info carries it; every other room kind keeps the 0 from Clear.
        /// </summary>
        public static uint ClothEffectTransformID { get; private set; }
        public static uint MyAuditionScore { get; private set; }

        public static bool HasInMatch { get; set; }
        /// <summary>
        /// HasInEquip, IsCreatingRoom, IsSingle and RoomEndReward are not touched by Clear, so they
        /// outlive a room unless callers reset them.
        /// </summary>
        public static bool HasInEquip { get; set; }
        public static bool IsCreatingRoom { get; set; }
        public static bool IsSingle { get; set; }
        /// <summary>
        /// Set when the main player leaves (QuitPlayer, QuitRoom), cleared by PrepareRoom,
        /// ResetRoom and Clear; DestroyRoom carries it across its own Clear.
        /// </summary>
        public static bool HasQuit { get; private set; }
        public static RewardWndParam RoomEndReward { get; set; }

        // lantern rooms
        public static bool IsTenTimes { get; set; }
        public static uint TargetScore { get; set; }
        /// <summary>
        /// CrystalNeed, CurZoneID and CurStageID are set only by ChangeLanternStage, so outside
        /// lantern rooms they stay at the 0 from Clear.
        /// </summary>
        public static ushort CrystalNeed { get; private set; }
        public static byte CurZoneID { get; private set; }
        public static uint CurStageID { get; private set; }

        // the music chosen in the room
        public static byte ChoosedScene { get; private set; }
        /// <summary>
        /// Clear leaves the chosen-music fields as they were; every Serialize overwrites them
        /// through ChangeChoosedMusic, while SerializeFairyRoom reuses the previous ChoosedScene.
        /// </summary>
        public static short ChoosedSongID { get; private set; }
        public static SongMode ChoosedSongMode { get; private set; }
        public static SongLevel ChoosedSongLevel { get; private set; }

        // the music being played
        public static byte PlayScene { get; private set; }
        /// <summary>
        /// Set only by PrepareRoom; Clear resets only the BPM, CheckKey and stage, so PlayScene,
        /// PlaySongID, mode, level and CountDownTime keep the last match's values.
        /// </summary>
        public static short PlaySongID { get; private set; }
        public static SongMode PlaySongMode { get; private set; }
        public static SongLevel PlaySongLevel { get; private set; }
        /// <summary>
        /// 0 when the music table or the song is missing.
        /// </summary>
        public static float PlaySongBPM { get; private set; }
        public static string CheckKey { get; private set; }
        /// <summary>
        /// Null outside a prepared match: Clear and ResetRoom null it, and CheckIsAllDownLoadFinish
        /// reports false while it is null.
        /// </summary>
        public static byte[] byteStage { get; private set; }
        public static ushort CountDownTime { get; private set; }

        /// <summary>
        /// Runs after the static field initializers, so Clear finds the collections already made
        /// and sets every property to its empty-room default, TeamMarkInfo to an empty list.
        /// </summary>
        static RoomData()
        {
            Clear();
        }

        /// <summary>
        /// Looked up in the music table on each read; empty when the table is missing or the id
        /// unknown.
        /// </summary>
        public static string ChoosedSongName
        {
            get { return SongName(ChoosedSongID); }
        }

        /// <summary>
        /// False when the main player is not in the room at all.
        /// </summary>
        public static bool IsHost
        {
            get { return Me != null && Me.IsHost; }
        }

        /// <summary>
        /// The main player's own record in the room, or null.
        /// </summary>
        public static RoomPlayer Me
        {
            // Dancers and audience are searched before operators, so a role listed in both gives
            // its dancer or audience record; with no main player MyRoleID is 0 and the search
            // looks for role id 0.
            get
            {
                uint myID = MyRoleID;
                RoomPlayerData data = GetPlayerByID(myID);
                if (data != null)
                {
                    return data.mRoomPlayer;
                }
                for (int i = 0; i < s_Operators.Count; ++i)
                {
                    if (s_Operators[i].RoleID == myID)
                    {
                        return s_Operators[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The first player with IsHost set, dancers before audience; operators are never returned,
        /// and null when no one is host.
        /// </summary>
        public static RoomPlayer HostRoomPlayer
        {
            get
            {
                foreach (RoomPlayerData data in AllPlayers())
                {
                    if (data.mRoomPlayer.IsHost)
                    {
                        return data.mRoomPlayer;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The live list itself, not a copy, so changes made through it alter the room.
        /// </summary>
        public static List<RoomPlayerData> AudienceList
        {
            get { return s_Audience; }
        }

        /// <summary>
        /// Never null after the static constructor: Clear, PrepareRoom and SyncTeamMark all assign
        /// a list.
        /// </summary>
        public static List<RoleTeamMarkInfo> TeamMarkInfo { get; private set; }

        /// <summary>
        /// 0 when there is no main player or it has no attributes; QuitPlayer treats 0 as having no
        /// self in the room.
        /// </summary>
        private static uint MyRoleID
        {
            get
            {
                PlayerBase main = CommonLogicData.MainPlayer;
                if (main != null && main.RoleAttr != null)
                {
                    return main.RoleAttr.RoleID;
                }
                return 0;
            }
        }

        #endregion

        #region filling the room

        /// <summary>
        /// Takes the room from the server's whole room info: settings, music, position states and
        /// players.
        /// </summary>
        public static void Serialize(RoomWholeInfo roomInfo)
        {
            // A null info leaves the current room as it is; otherwise BeginRoom clears it first,
            // dropping the previous players and destroying their characters.
            if (roomInfo == null)
            {
                return;
            }
            BeginRoom(roomInfo.m_nRoomID, roomInfo.m_strRoomName, roomInfo.m_strRoomPwd, roomInfo.m_bHasPwd,
                (CreateRoomType)roomInfo.m_nRoomType);
            RoomColor = roomInfo.m_nRoomColor;
            RoomStatus = (LiveRoomStatus)roomInfo.m_nRoomState;
            DanceMode = (RoomDanceMode)roomInfo.m_nDanceMode;
            ClothEffectTransformID = roomInfo.m_nClothEffectTransformID;
            ChangeChoosedMusic(roomInfo.m_nScene, roomInfo.m_nMusic, (SongMode)roomInfo.m_nMode, (SongLevel)roomInfo.m_nLevel);
            // Copies at most four states; if the server array is shorter, e.g. two entries,
            // positions 2 and 3 keep the Open that Clear set.
            for (int i = 0; i < MaxDancerCount && i < roomInfo.m_szPosDancer.Length; ++i)
            {
                s_DancerPosState[i] = (RoomPosState)roomInfo.m_szPosDancer[i];
            }
            for (int i = 0; i < MaxAudienceCount && i < roomInfo.m_szPosAudience.Length; ++i)
            {
                s_AudiencePosState[i] = (RoomPosState)roomInfo.m_szPosAudience[i];
            }
            // Dancers before audience; each player's type comes from which list it arrived in, not
            // from the player info.
            AddPlayers(roomInfo.m_lstDancer, RoleRoomType.Dancer);
            AddPlayers(roomInfo.m_lstAudience, RoleRoomType.Audience);
        }

        /// <summary>
        /// A live room: dancers, operators and (for operators) the audience.
        /// </summary>
        public static void Serialize(LiveRoomWholeInfo roomInfo)
        {
            if (roomInfo == null)
            {
                return;
            }
            // Live rooms carry no password, so RoomPwd is empty and HasPwd false.
            BeginRoom(roomInfo.m_nRoomID, roomInfo.m_strRoomName, string.Empty, false, (CreateRoomType)roomInfo.m_RoomType);
            RoomStatus = (LiveRoomStatus)roomInfo.m_RoomStatus;
            OpenVote = roomInfo.m_bOpenVote;
            UseDefaultCloth = roomInfo.m_bUseDefaultCloth;
            ChangeChoosedMusic(roomInfo.m_nScene, roomInfo.m_nMusic, (SongMode)roomInfo.m_nMode, (SongLevel)roomInfo.m_nLevel);
            AddPlayers(roomInfo.m_lstDancer, RoleRoomType.Dancer);
            AddPlayers(roomInfo.m_lstAudience, RoleRoomType.Audience);
            // Operators go only into s_Operators, each marked Operator, in server order; the first
            // one is the main operator for IsMainOperator.
            for (int i = 0; i < roomInfo.m_lstOperator.Count; ++i)
            {
                RoomPlayer op = new RoomPlayer(roomInfo.m_lstOperator[i]);
                op.RoleType = RoleRoomType.Operator;
                s_Operators.Add(op);
            }
            // The flag gives the default, and if the main player is found among dancers, audience
            // or operators that record's type wins: with m_bIsOperator false but the main player
            // in the dancer list, SelfRoomType becomes Dancer.
            SelfRoomType = roomInfo.m_bIsOperator ? RoleRoomType.Operator : RoleRoomType.Audience;
            RoomPlayer me = Me;
            if (me != null)
            {
                SelfRoomType = me.RoleType;
            }
        }

        public static void SerializeLanternRoom(LanternRoomCompleteInfo roomInfo)
        {
            if (roomInfo == null)
            {
                return;
            }
            // Always typed Lantern; the stage and target come before the music, and position
            // states and players are taken as in the plain room.
            BeginRoom(roomInfo.m_nRoomID, roomInfo.m_strRoomName, roomInfo.m_strRoomPwd, roomInfo.m_bHasPwd, CreateRoomType.Lantern);
            IsSingle = roomInfo.m_bSingle;
            IsTenTimes = roomInfo.m_bTenTimes;
            ChangeLanternStage(roomInfo.m_nZoneID, roomInfo.m_nStageID, roomInfo.m_nTargetScore, roomInfo.m_nCrystalNeed);
            ChangeChoosedMusic(roomInfo.m_SceneID, roomInfo.m_SongID, (SongMode)roomInfo.m_Mode, (SongLevel)roomInfo.m_Level);
            for (int i = 0; i < MaxDancerCount && i < roomInfo.m_szPosDancer.Length; ++i)
            {
                s_DancerPosState[i] = (RoomPosState)roomInfo.m_szPosDancer[i];
            }
            for (int i = 0; i < MaxAudienceCount && i < roomInfo.m_szPosAudience.Length; ++i)
            {
                s_AudiencePosState[i] = (RoomPosState)roomInfo.m_szPosAudience[i];
            }
            AddPlayers(roomInfo.m_lstDancer, RoleRoomType.Dancer);
            AddPlayers(roomInfo.m_lstAudience, RoleRoomType.Audience);
        }

        public static void SerializeChallengeRoom(ChallengeRoomInfo roomInfo)
        {
            if (roomInfo == null)
            {
                return;
            }
            // Challenge rooms have no id, name or password, always dance singly, and take only
            // dancers.
            BeginRoom(0, string.Empty, string.Empty, false, CreateRoomType.Challenge);
            DanceMode = RoomDanceMode.SINGLE;
            ChangeChoosedMusic(roomInfo.m_nSceneID, roomInfo.m_nSongID, (SongMode)roomInfo.m_nMode, (SongLevel)roomInfo.m_nLevel);
            AddPlayers(roomInfo.m_ListDancer, RoleRoomType.Dancer);
        }

        public static void SerializeBigMamaRoom(BigMamaRoomInfo roomInfo)
        {
            if (roomInfo == null)
            {
                return;
            }
            // Same shape as the challenge room: no id, name or password, single dance, dancers
            // only.
            BeginRoom(0, string.Empty, string.Empty, false, CreateRoomType.BigMama);
            DanceMode = RoomDanceMode.SINGLE;
            ChangeChoosedMusic(roomInfo.m_nSceneID, roomInfo.m_nSongID, (SongMode)roomInfo.m_nMode, (SongLevel)roomInfo.m_nLevel);
            AddPlayers(roomInfo.m_ListDancer, RoleRoomType.Dancer);
        }

        /// <summary>
        /// The fairy dance is played alone: the main player is the only dancer and the host.
        /// </summary>
        public static void SerializeFairyRoom(ushort songID, SongMode mode, SongLevel level)
        {
            // Clear inside BeginRoom does not touch ChoosedScene, so the fairy room keeps the
            // scene chosen in the last room.
            BeginRoom(0, string.Empty, string.Empty, false, CreateRoomType.Fairy);
            ChangeChoosedMusic(ChoosedScene, (short)songID, mode, level);
            // The main player's own info is built here instead of coming from the server: position
            // 0, dancer, host; without a main player the name and sex stay at the defaults and the
            // role id is 0.
            RoomPlayerInfo info = new RoomPlayerInfo();
            info.m_nRoleID = MyRoleID;
            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null && main.RoleAttr != null)
            {
                info.m_strRoleName = main.RoleAttr.RoleName;
                info.m_bIsBoy = main.RoleAttr.IsBoy;
            }
            info.m_nRoleType = (byte)RoleRoomType.Dancer;
            info.m_nRolePos = 0;
            info.m_bIsHost = true;
            // EnterPlayer does not force a type, so AddPlayer routes by whatever type the
            // RoomPlayer was built with from this info.
            EnterPlayer(info);
        }

        private static void BeginRoom(uint roomID, string name, string pwd, bool hasPwd, CreateRoomType roomType)
        {
            // Everything of the previous room goes first; a null name or password becomes an empty
            // string.
            Clear();
            RoomID = roomID;
            RoomName = name ?? string.Empty;
            RoomPwd = pwd ?? string.Empty;
            HasPwd = hasPwd;
            RoomType = roomType;
        }

        /// <summary>
        /// A null list does nothing and null entries are skipped; each entry becomes a new
        /// RoomPlayer forced to the given type.
        /// </summary>
        private static void AddPlayers(List<RoomPlayerInfo> players, RoleRoomType type)
        {
            if (players == null)
            {
                return;
            }
            for (int i = 0; i < players.Count; ++i)
            {
                RoomPlayerInfo info = players[i];
                if (info == null)
                {
                    continue;
                }
                RoomPlayer player = new RoomPlayer(info);
                player.RoleType = type;
                AddPlayer(player);
            }
        }

        private static void AddPlayer(RoomPlayer player)
        {
            // A new wrapper each time, so a character (mPlayer) held by an earlier wrapper is not
            // carried over.
            RoomPlayerData data = new RoomPlayerData(player);
            if (player.RoleType == RoleRoomType.Dancer)
            {
                // The same position overwrites: the dictionary keeps only the latest dancer there.
                s_Dancers[player.RolePos] = data;
            }
            else
            {
                // An audience member replaces an existing entry with the same role id or, in most
                // room types, the same position; the new entry goes to the end of the list.
                RoomPlayerData old = FindAudience(player.RolePos, player.RoleID);
                if (old != null)
                {
                    s_Audience.Remove(old);
                }
                s_Audience.Add(data);
            }
        }

        private static RoomPlayerData FindAudience(int pos, uint roleID)
        {
            for (int i = 0; i < s_Audience.Count; ++i)
            {
                RoomPlayer p = s_Audience[i].mRoomPlayer;
                // In Personal, DanceGroup and Other rooms only role ids match: two watchers at
                // position 1 with ids 10 and 20 are both kept, while elsewhere the second would
                // replace the first.
                if (p.RoleID == roleID || (RoomType != CreateRoomType.Personal && RoomType != CreateRoomType.DanceGroup
                    && RoomType != CreateRoomType.Other && p.RolePos == pos))
                {
                    return s_Audience[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Lazily yields dancers in dictionary order, then audience; operators are not included,
        /// and players must not be added or removed while it is being iterated.
        /// </summary>
        private static IEnumerable<RoomPlayerData> AllPlayers()
        {
            foreach (RoomPlayerData data in s_Dancers.Values)
            {
                yield return data;
            }
            for (int i = 0; i < s_Audience.Count; ++i)
            {
                yield return s_Audience[i];
            }
        }

        private static void Clear()
        {
            // Characters are destroyed before the collections are emptied, since afterwards
            // nothing would reach them; DestroyPlayerObject spares the main player's own object.
            DestroyPlayers();
            s_Dancers.Clear();
            s_Audience.Clear();
            s_Operators.Clear();
            s_HeartBeatMark.Clear();
            for (int i = 0; i < s_TeamScore.Length; ++i)
            {
                s_TeamScore[i] = 0;
            }
            for (int i = 0; i < MaxDancerCount; ++i)
            {
                s_DancerPosState[i] = RoomPosState.Open;
            }
            for (int i = 0; i < MaxAudienceCount; ++i)
            {
                s_AudiencePosState[i] = RoomPosState.Open;
            }
            // A fresh list rather than clearing the old one, so a list handed out earlier keeps
            // its contents.
            TeamMarkInfo = new List<RoleTeamMarkInfo>();
            RoomID = 0;
            RoomName = string.Empty;
            RoomPwd = string.Empty;
            HasPwd = false;
            RoomType = CreateRoomType.Unknown;
            RoomColor = 0;
            RoomStatus = LiveRoomStatus.Idle;
            DanceMode = RoomDanceMode.SINGLE;
            SelfRoomType = RoleRoomType.Dancer;
            OpenVote = false;
            UseDefaultCloth = false;
            ClothEffectTransformID = 0;
            MyAuditionScore = 0;
            HasInMatch = false;
            HasQuit = false;
            IsTenTimes = false;
            TargetScore = 0;
            CrystalNeed = 0;
            CurZoneID = 0;
            CurStageID = 0;
            CheckKey = string.Empty;
            byteStage = null;
            PlaySongBPM = 0f;
        }

        #endregion

        #region players and positions

        /// <summary>
        /// A player entered: they take the position the message names.
        /// </summary>
        public static void EnterPlayer(RoomPlayerInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Null info is ignored; unlike AddPlayers the type is not forced here.
            RoomPlayer player = new RoomPlayer(info);
            AddPlayer(player);
        }

        /// <summary>
        /// The player at the position left; the position is free again.
        /// </summary>
        public static void QuitPlayer(RoleRoomType type, int pos)
        {
            // Nothing happens if no one is at that position.
            RoomPlayerData data = GetDataByPos(type, pos);
            if (data == null)
            {
                return;
            }
            // The check against 0 keeps an entry with role id 0 from being taken for the main
            // player when there is none.
            if (data.mRoomPlayer.RoleID == MyRoleID && MyRoleID != 0)
            {
                HasQuit = true;
            }
            // The character goes before the entry, so nothing stays in the scene for a player the
            // room no longer lists.
            DestroyPlayerObject(data);
            if (type == RoleRoomType.Dancer)
            {
                s_Dancers.Remove(pos);
            }
            else
            {
                // Removes exactly the entry found by position, which is the first audience entry
                // at that position.
                s_Audience.Remove(data);
            }
        }

        public static void ReassignHost(RoleRoomType type, int pos, RoleRoomState state, string roomPwd)
        {
            // Clears the flag on every dancer and audience member first, so at most one of them is
            // host afterwards; if no one is at the given position, no one is.
            foreach (RoomPlayerData data in AllPlayers())
            {
                data.mRoomPlayer.IsHost = false;
            }
            RoomPlayer host = GetPlayerInfoByPos(type, pos);
            if (host != null)
            {
                host.IsHost = true;
                host.RoleState = state;
            }
            // HasPwd follows the new password's length: a three-letter password gives true, a null
            // one false.
            RoomPwd = roomPwd ?? string.Empty;
            HasPwd = RoomPwd.Length > 0;
        }

        public static void DismissOldHost(RoleRoomType type, int pos, RoleRoomState state)
        {
            RoomPlayer old = GetPlayerInfoByPos(type, pos);
            if (old != null)
            {
                old.IsHost = false;
                old.RoleState = state;
            }
        }

        public static void ChangeInfo(string roomName, string roomPwd, bool hasPwd)
        {
            // Here HasPwd is taken as sent, not derived from the password as in ReassignHost.
            RoomName = roomName ?? string.Empty;
            RoomPwd = roomPwd ?? string.Empty;
            HasPwd = hasPwd;
        }

        /// <summary>
        /// A player moved from one position (and room type) to another.
        /// </summary>
        public static void ChangeType(RoleRoomType srcType, int srcPos, RoleRoomType desType, int desPos,
            RoleRoomState state, RoomTeamColor teamColor)
        {
            // Nothing moves if the source position is empty.
            RoomPlayerData data = GetDataByPos(srcType, srcPos);
            if (data == null)
            {
                return;
            }
            if (srcType == RoleRoomType.Dancer)
            {
                s_Dancers.Remove(srcPos);
            }
            else
            {
                s_Audience.Remove(data);
            }
            // The character is destroyed because the player's place changes; for a dancer position
            // CreateAllRoomPlayer makes a new one later.
            DestroyPlayerObject(data);
            data.mRoomPlayer.RoleType = desType;
            data.mRoomPlayer.RolePos = desPos;
            data.mRoomPlayer.RoleState = state;
            data.mRoomPlayer.TeamColor = teamColor;
            if (data.mRoomPlayer.RoleID == MyRoleID)
            {
                SelfRoomType = desType;
            }
            // Re-added as a fresh wrapper under the new type and position; a dancer already at the
            // destination is replaced, and an audience member with the same id or (in most room
            // types) position is removed.
            AddPlayer(data.mRoomPlayer);
        }

        public static void ChangeState(RoleRoomType type, int pos, RoleRoomState state)
        {
            // An empty position is ignored.
            RoomPlayer player = GetPlayerInfoByPos(type, pos);
            if (player != null)
            {
                player.RoleState = state;
            }
        }

        public static void ChangeRoomPosState(RoleRoomType type, int pos, RoomPosState state)
        {
            // Any type other than Dancer uses the audience array, operators included; positions
            // outside the array are ignored.
            RoomPosState[] states = type == RoleRoomType.Dancer ? s_DancerPosState : s_AudiencePosState;
            if (pos >= 0 && pos < states.Length)
            {
                states[pos] = state;
            }
        }

        public static RoomPosState GetRoomPosState(RoleRoomType type, int pos)
        {
            RoomPosState[] states = type == RoleRoomType.Dancer ? s_DancerPosState : s_AudiencePosState;
            if (pos >= 0 && pos < states.Length)
            {
                return states[pos];
            }
            // Positions outside 0..3, e.g. 4 or -1, read as Close.
            return RoomPosState.Close;
        }

        public static void SyncState(RoleRoomType type, RoleRoomState state)
        {
            // Every dancer or audience member of that type gets the state; operators are not
            // reached.
            foreach (RoomPlayerData data in AllPlayers())
            {
                if (data.mRoomPlayer.RoleType == type)
                {
                    data.mRoomPlayer.RoleState = state;
                }
            }
        }

        /// <summary>
        /// Re-applies each player's state to the room's view (the host is always ready).
        /// </summary>
        public static void UpdatePlayerState()
        {
            foreach (RoomPlayerData data in AllPlayers())
            {
                // Only a waiting host is moved to Ready; other states and other players stay as
                // they are.
                if (data.mRoomPlayer.IsHost && data.mRoomPlayer.RoleState == RoleRoomState.Wait)
                {
                    data.mRoomPlayer.RoleState = RoleRoomState.Ready;
                }
            }
        }

        public static void RefreshVIPInfo(uint roleID, bool isVIP, ushort vipLevel)
        {
            // Only dancers and audience can be found; an unknown role id is ignored.
            RoomPlayerData data = GetPlayerByID(roleID);
            if (data != null)
            {
                data.mRoomPlayer.IsVIP = isVIP;
                data.mRoomPlayer.VIPLevel = vipLevel;
            }
        }

        public static void SetPlayerDownLoadProgress(uint roleID, int progress)
        {
            // CheckIsAllDownLoadFinish compares this progress against 100; PrepareRoom and
            // ResetRoom set it back to 0.
            RoomPlayerData data = GetPlayerByID(roleID);
            if (data != null)
            {
                data.mRoomPlayer.DownloadProgress = progress;
            }
        }

        /// <summary>
        /// True once every dancer has loaded the music (progress 100).
        /// </summary>
        public static bool CheckIsAllDownLoadFinish()
        {
            // No stage means no match prepared yet, so the check fails however far players have
            // loaded.
            if (byteStage == null)
            {
                return false;
            }
            // Only dancers count; audience progress is not checked, and with a stage but no
            // dancers the result is true.
            foreach (RoomPlayerData data in s_Dancers.Values)
            {
                if (data.mRoomPlayer.DownloadProgress < 100)
                {
                    return false;
                }
            }
            return true;
        }

        public static int DancerCount()
        {
            return s_Dancers.Count;
        }

        public static int AudienceCount()
        {
            return s_Audience.Count;
        }

        public static RoomPlayer GetPlayerInfoByPos(RoleRoomType type, int pos)
        {
            RoomPlayerData data = GetDataByPos(type, pos);
            return data != null ? data.mRoomPlayer : null;
        }

        public static RoomPlayer GetPlayerInfoByID(RoleRoomType type, uint roleID)
        {
            // Matches both type and id; operators are not searched.
            foreach (RoomPlayerData data in AllPlayers())
            {
                if (data.mRoomPlayer.RoleType == type && data.mRoomPlayer.RoleID == roleID)
                {
                    return data.mRoomPlayer;
                }
            }
            return null;
        }

        public static RoomPlayerData GetPlayerByID(uint roleID)
        {
            foreach (RoomPlayerData data in AllPlayers())
            {
                if (data.mRoomPlayer.RoleID == roleID)
                {
                    return data;
                }
            }
            return null;
        }

        public static RoomPlayer GetRoomDancerById(uint roleID)
        {
            return GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
        }

        public static List<RoomPlayer> GetRoomDancers()
        {
            List<RoomPlayer> list = new List<RoomPlayer>();
            // Ordered by position 0 to 3, skipping empty ones; dancers stored at other positions
            // are left out.
            for (int pos = 0; pos < MaxDancerCount; ++pos)
            {
                RoomPlayer player = GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
                if (player != null)
                {
                    list.Add(player);
                }
            }
            return list;
        }

        public static RoomPlayer SearchLiveRoomPlayer(uint roleID)
        {
            // Same search order as Me: dancers and audience, then operators.
            RoomPlayerData data = GetPlayerByID(roleID);
            if (data != null)
            {
                return data.mRoomPlayer;
            }
            for (int i = 0; i < s_Operators.Count; ++i)
            {
                if (s_Operators[i].RoleID == roleID)
                {
                    return s_Operators[i];
                }
            }
            return null;
        }

        public static bool HasMainOperator()
        {
            return s_Operators.Count > 0;
        }

        /// <summary>
        /// The first operator of a live room leads it.
        /// </summary>
        public static bool IsMainOperator(uint roleID)
        {
            return s_Operators.Count > 0 && s_Operators[0].RoleID == roleID;
        }

        /// <summary>
        /// The character of the dancer at the position, once the match scene made it.
        /// </summary>
        public static PlayerBase GetRoomPlayerByPos(int pos)
        {
            RoomPlayerData data = GetDataByPos(RoleRoomType.Dancer, pos);
            // Also null after QuitPlayer or ChangeType destroyed the character and before it is
            // made again.
            return data != null ? data.mPlayer : null;
        }

        public static PlayerBase GetRoomPlayerByID(uint roleID)
        {
            RoomPlayerData data = GetPlayerByID(roleID);
            return data != null ? data.mPlayer : null;
        }

        private static RoomPlayerData GetDataByPos(RoleRoomType type, int pos)
        {
            // Dancers by dictionary key; audience by scanning for the first entry at the position,
            // which in rooms where positions are shared may not be the only one.
            if (type == RoleRoomType.Dancer)
            {
                RoomPlayerData data = null;
                s_Dancers.TryGetValue(pos, out data);
                return data;
            }
            for (int i = 0; i < s_Audience.Count; ++i)
            {
                if (s_Audience[i].mRoomPlayer.RolePos == pos)
                {
                    return s_Audience[i];
                }
            }
            return null;
        }

        #endregion

        #region teams

        public static void SetDanceMode(RoomDanceMode mode)
        {
            DanceMode = mode;
            // Switching to single dance clears every dancer's and audience member's team colour;
            // other modes leave colours unchanged.
            if (mode == RoomDanceMode.SINGLE)
            {
                foreach (RoomPlayerData data in AllPlayers())
                {
                    data.mRoomPlayer.TeamColor = RoomTeamColor.NONE;
                }
            }
        }

        public static void SetRoomPlayerTeamInfo(uint roleID, RoomTeamColor color)
        {
            RoomPlayerData data = GetPlayerByID(roleID);
            if (data != null)
            {
                data.mRoomPlayer.TeamColor = color;
            }
        }

        public static void UpdateWholeRoomTeamInfo(List<RoleRoomTeamInfo> teamInfo)
        {
            // A null list is ignored; each entry goes through SetRoomPlayerTeamInfo, so unknown
            // role ids are skipped.
            if (teamInfo == null)
            {
                return;
            }
            for (int i = 0; i < teamInfo.Count; ++i)
            {
                SetRoomPlayerTeamInfo(teamInfo[i].m_nRoleID, (RoomTeamColor)teamInfo[i].m_eRoomTeamColor);
            }
        }

        public static void UpdateTeamScore(uint score, RoomTeamColor color)
        {
            // The colour's number is the index: colours at or beyond MAX are dropped.
            if ((int)color < s_TeamScore.Length)
            {
                s_TeamScore[(int)color] = score;
            }
        }

        #endregion

        #region music and match

        public static void ChangeChoosedMusic(byte scene, short music, SongMode mode, SongLevel level)
        {
            ChoosedScene = scene;
            ChoosedSongID = music;
            ChoosedSongMode = mode;
            ChoosedSongLevel = level;
        }

        public static void ChangeLanternStage(byte zoneID, uint stageID, uint targetScore, ushort crystalNeed)
        {
            CurZoneID = zoneID;
            CurStageID = stageID;
            TargetScore = targetScore;
            CrystalNeed = crystalNeed;
        }

        /// <summary>
        /// The music, mode and stage (beat chart) of the match about to start. Every player's
        /// marks start at nothing.
        /// </summary>
        public static void PrepareRoom(bool isMatch, byte scene, short music, SongMode mode, SongLevel level,
            string checkKey, byte[] stage, ushort countDownTime = 0)
        {
            // For a match the chosen music follows the played one, so RoomSceneName and
            // ChoosedSongName describe the match afterwards; otherwise the chosen music stays.
            if (isMatch)
            {
                ChangeChoosedMusic(scene, music, mode, level);
            }
            PlayScene = scene;
            PlaySongID = music;
            PlaySongMode = mode;
            PlaySongLevel = level;
            CheckKey = checkKey ?? string.Empty;
            byteStage = stage;
            CountDownTime = countDownTime;
            PlaySongBPM = 0f;
            // The short id is cast to ushort for the lookup, so a negative id such as -1 looks up
            // 65535.
            CMusicInfoManager musicMgr = CMusicInfoManager.MusicDataMgr;
            CMusicInfo musicInfo = musicMgr != null ? musicMgr.GetMusicByID((ushort)music) : null;
            if (musicInfo != null)
            {
                PlaySongBPM = musicInfo.m_nBpm;
            }
            // A new match starts with HasQuit cleared, fresh team and heart-beat marks, and every
            // dancer and audience member at progress 0, which CheckIsAllDownLoadFinish then waits
            // on.
            HasQuit = false;
            TeamMarkInfo = new List<RoleTeamMarkInfo>();
            s_HeartBeatMark.Clear();
            foreach (RoomPlayerData data in AllPlayers())
            {
                data.mRoomPlayer.MarkInfo.Reset();
                data.mRoomPlayer.DownloadProgress = 0;
            }
        }

        public static void RoomStart()
        {
            HasInMatch = true;
        }

        public static void RoomEnd()
        {
            HasInMatch = false;
        }

        /// <summary>
        /// A dancer's round mark as the server reports it.
        /// </summary>
        public static void ChangeMark(RoleRoomType type, int pos, int round, uint mark)
        {
            // An empty position is ignored.
            RoomPlayer player = GetPlayerInfoByPos(type, pos);
            if (player != null)
            {
                player.MarkInfo.ChangeMark(round, mark);
            }
        }

        /// <summary>
        /// The end-of-match results, one entry per position.
        /// </summary>
        public static void SyncMark(RoleRoomType type, byte[] place, byte[] grade, uint[] mark, uint[] exp,
            int[] perfect, int[] cool, int[] good, int[] bad, int[] miss, int[] special)
        {
            // Walks positions 0..3 of the type, any non-Dancer type using the audience count; the
            // arrays are indexed by position, so an empty position skips its slot.
            int count = type == RoleRoomType.Dancer ? MaxDancerCount : MaxAudienceCount;
            for (int pos = 0; pos < count; ++pos)
            {
                RoomPlayer player = GetPlayerInfoByPos(type, pos);
                if (player == null)
                {
                    continue;
                }
                // At returns 0 for a missing or too-short array: with a mark array of two entries,
                // position 3 gets mark 0.
                player.MarkInfo.SetResult(At(place, pos), (RoomDanceGrade)At(grade, pos), At(mark, pos), At(exp, pos),
                    At(perfect, pos), At(cool, pos), At(good, pos), At(bad, pos), At(miss, pos), At(special, pos));
            }
        }

        private static uint At(byte[] values, int pos)
        {
            return values != null && pos < values.Length ? values[pos] : 0u;
        }

        private static uint At(uint[] values, int pos)
        {
            return values != null && pos < values.Length ? values[pos] : 0u;
        }

        private static int At(int[] values, int pos)
        {
            return values != null && pos < values.Length ? values[pos] : 0;
        }

        public static void SyncTeamMark(List<RoleTeamMarkInfo> teamMark)
        {
            // Copies the list, so later changes to the caller's list do not reach the room; null
            // gives an empty list.
            TeamMarkInfo = teamMark != null ? new List<RoleTeamMarkInfo>(teamMark) : new List<RoleTeamMarkInfo>();
        }

        public static void SyncHeartBeatMark(List<HeartBeatMarkInfo> marks)
        {
            // Previous marks are dropped even when the new list is null.
            s_HeartBeatMark.Clear();
            if (marks == null)
            {
                return;
            }
            for (int i = 0; i < marks.Count; ++i)
            {
                // Keyed by team, so a second entry for the same team replaces the first.
                s_HeartBeatMark[marks[i].m_HeartBeatTeam] = marks[i];
            }
        }

        public static HeartBeatMarkInfo GetHeartBeatMark(byte team)
        {
            HeartBeatMarkInfo info = null;
            s_HeartBeatMark.TryGetValue(team, out info);
            return info;
        }

        public static List<HeartBeatMarkInfo> GetHeartBeatMarkList()
        {
            // A copy, in the dictionary's order.
            return new List<HeartBeatMarkInfo>(s_HeartBeatMark.Values);
        }

        /// <summary>
        /// The team with the higher heart-beat team mark wins; a tie has no winner.
        /// </summary>
        public static bool IsHeartBeatWinner(HeartBeatTeam team)
        {
            return IsHeartBeatWinner((byte)team);
        }

        public static bool IsHeartBeatWinner(byte team)
        {
            // A team with no mark never wins; otherwise it needs a strictly higher mark than every
            // other team: 150 against 120 wins, 150 against 150 does not, and a team alone wins.
            HeartBeatMarkInfo mine = GetHeartBeatMark(team);
            if (mine == null)
            {
                return false;
            }
            foreach (HeartBeatMarkInfo other in s_HeartBeatMark.Values)
            {
                if (other.m_HeartBeatTeam != team && other.m_HeartBeatTeamMark >= mine.m_HeartBeatTeamMark)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsFairyDance()
        {
            return RoomType == CreateRoomType.Fairy;
        }

        /// <summary>
        /// The file name of the room's scene, where its matches are played (a match's scene becomes
        /// the room's).
        /// </summary>
        public static string RoomSceneName()
        {
            CSceneInfoManager sceneMgr = StaticData.SceneDataMgr;
            CSceneInfo info = sceneMgr != null ? sceneMgr.GetSceneByID(ChoosedScene) : null;
            if (info != null && !string.IsNullOrEmpty(info.m_strSceneFile))
            {
                return info.m_strSceneFile;
            }
            // Fallback when the scene table, the entry or its file name is missing: scene 3 gives
            // "Stage3".
            return "Stage" + ChoosedScene;
        }

        private static string SongName(short songID)
        {
            CMusicInfoManager musicMgr = CMusicInfoManager.MusicDataMgr;
            CMusicInfo info = musicMgr != null ? musicMgr.GetMusicByID((ushort)songID) : null;
            // Empty when the table is missing or the id unknown; the cast to ushort works as in
            // PrepareRoom.
            return info != null ? info.m_strMusicName : string.Empty;
        }

        #endregion

        #region characters of the match scene

        /// <summary>
        /// Makes the characters of the dancers for the match scene; the main player shows
        /// themself.
        /// </summary>
        public static IEnumerator CreateAllRoomPlayer()
        {
            for (int pos = 0; pos < MaxDancerCount; ++pos)
            {
                // Empty positions and positions that already have a character are skipped, so
                // calling this again only fills gaps.
                RoomPlayerData data = GetDataByPos(RoleRoomType.Dancer, pos);
                if (data == null || data.mPlayer != null)
                {
                    continue;
                }
                PlayerBase main = CommonLogicData.MainPlayer;
                // The main player's own character is reused, and DestroyPlayerObject therefore
                // never destroys it.
                if (main != null && data.mRoomPlayer.RoleID == MyRoleID)
                {
                    data.mPlayer = main;
                }
                else
                {
                    // Others get a bare object named after the role id with a PlayerBase added.
                    GameObject go = new GameObject("RoomPlayer_" + data.mRoomPlayer.RoleID);
                    data.mPlayer = go.AddComponent<PlayerBase>();
                    // No room message carries another player's genes: they have none here.
                    data.mPlayer.RoleGene = new PrideLor.Client.Logic.Role.PlayerGene();
                }
                // One position is handled per frame, the main player's included.
                yield return null;
            }
        }

        public static IEnumerator PrepareCurtain()
        {
            s_bCurtain = true;
            yield return null;
        }

        public static void ReleaseCurtain()
        {
            s_bCurtain = false;
        }

        public static void HidePlayerChatBubble()
        {
            foreach (RoomPlayerData data in AllPlayers())
            {
                // The main player's own bubble is left alone; DontRequireReceiver means an object
                // with no HideChatBubble method raises no error.
                if (data.mPlayer != null && data.mPlayer != CommonLogicData.MainPlayer)
                {
                    data.mPlayer.gameObject.SendMessage("HideChatBubble", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        public static void ShowClothEffect(bool show)
        {
            foreach (RoomPlayerData data in AllPlayers())
            {
                // Unlike the chat bubble, the main player is included here.
                if (data.mPlayer != null)
                {
                    data.mPlayer.gameObject.SendMessage("ShowClothEffect", show, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static void DestroyPlayerObject(RoomPlayerData data)
        {
            // The main player's object outlives the room; mPlayer is nulled in every case, so the
            // wrapper no longer points at a character.
            if (data.mPlayer != null && data.mPlayer != CommonLogicData.MainPlayer)
            {
                Object.Destroy(data.mPlayer.gameObject);
            }
            data.mPlayer = null;
        }

        private static void DestroyPlayers()
        {
            foreach (RoomPlayerData data in AllPlayers())
            {
                DestroyPlayerObject(data);
            }
        }

        #endregion

        #region leaving

        /// <summary>
        /// Back from the match to the room: the players, their characters (whose vehicles the room
        /// scene loads again) and the settings stay, and everyone waits again.
        /// </summary>
        public static void ResetRoom()
        {
            HasInMatch = false;
            HasQuit = false;
            // Nulling the stage makes CheckIsAllDownLoadFinish fail until the next PrepareRoom.
            byteStage = null;
            foreach (RoomPlayerData data in AllPlayers())
            {
                // The host goes straight to Ready and everyone else to Wait, the same rule
                // UpdatePlayerState applies.
                data.mRoomPlayer.RoleState = data.mRoomPlayer.IsHost ? RoleRoomState.Ready : RoleRoomState.Wait;
                data.mRoomPlayer.DownloadProgress = 0;
            }
        }

        public static void DestroyRoom()
        {
            // Clear resets HasQuit, so it is saved and put back: a room left through QuitRoom
            // stays marked as quit.
            bool hasQuit = HasQuit;
            Clear();
            HasQuit = hasQuit;
            s_bCurtain = false;
        }

        /// <summary>
        /// Leaves the room. With showTips the player is taken where the quit leads (lobby or
        /// world), with the reason shown there and, for a kick, who kicked (read from the room
        /// before it is cleared).
        /// </summary>
        public static IEnumerator QuitRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint roleIDKicked, bool showTips)
        {
            // Stored before QuitTips reads it.
            s_LastQuitType = quitType;
            HasQuit = true;
            // The tip and the kicker's details are read now because DestroyRoom below removes
            // every player; a kicker id of 0, or one not in the room, leaves backData without a
            // kicker.
            string tips = showTips ? QuitTips() : string.Empty;
            RoomPlayerData kicker = roleIDKicked != 0 ? GetPlayerByID(roleIDKicked) : null;
            BackToWorldData backData = new BackToWorldData();
            if (kicker != null)
            {
                backData.m_nRoleID = kicker.mRoomPlayer.RoleID;
                backData.m_strRoleName = kicker.mRoomPlayer.RoleName;
                backData.m_bIsVIP = kicker.mRoomPlayer.IsVIP;
                backData.m_nVIPLevel = kicker.mRoomPlayer.VIPLevel;
            }
            DestroyRoom();
            // One frame passes between destroying the room and switching scenes.
            yield return null;

            if (showTips)
            {
                backData.m_strTips = tips;
                // Lobby leads to the lobby UI, Fairy to the dance group fairy UI, anything else to
                // the world; without showTips no switch happens at all.
                UIFlag flag = quitTo == RoomQuitTo.Lobby ? UIFlag.ui_lobby : quitTo == RoomQuitTo.Fairy ? UIFlag.ui_dancegroup_fairy : UIFlag.ui_world;
                SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(flag, backData));
            }
        }

        /// <summary>
        /// The tip for the way the player last left a room; leaving on one's own has none.
        /// </summary>
        public static string QuitTips()
        {
            // None is also the value before any quit, so no tip is given then.
            if (s_LastQuitType == RoomQuitType.None || s_LastQuitType == RoomQuitType.Active)
            {
                return string.Empty;
            }
            // The tip key is "Room_Quit_" followed by the enum member's name.
            return SystemTips.GetTipsContent("Room_Quit_" + s_LastQuitType.ToString());
        }

        #endregion
    }
}
