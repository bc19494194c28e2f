/*
 * Decodes nested match records. A TShowRecord holds groups keyed by group ID, each
 * TShowRecordGroup holds players, names and rounds, and each TShowRecordRound holds a score,
 * per-role outfits and per-role judge scores. Every level reads its fields straight from the
 * shared buffer in order, so a parent hands the same buffer to each child and resumes where the
 * child stopped. Any collection whose count is zero is left null rather than empty.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台比赛记录
    /// </summary>
    public class TShowRecordRound
    {
        /// <summary>
        /// 本轮得分
        /// </summary>
        public float m_nScore;

        /// <summary>
        /// 角色ID到服饰的映射
        /// </summary>
        public Dictionary<uint, TShowClothGroup> m_dicRoleClothes = null;

        /// <summary>
        /// 角色ID到裁判打分的映射
        /// </summary>
        public Dictionary<uint, Dictionary<byte, byte>> m_dicRoleScore = null;

        public TShowRecordRound() { }

        /// <summary>
        /// The round score is a float, read before both per-role tables.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nScore = DataIn.GetFloat();
            // The same counter is reused for the outfit table and then for the judge-score table.
            ushort nClothCount = 0;nClothCount = DataIn.GetUShort();
            if (nClothCount > 0)
            {
                m_dicRoleClothes = new Dictionary<uint, TShowClothGroup>();
                for (int i = 0; i < nClothCount; ++i)
                {
                    uint nRoleID = DataIn.GetUInt();
                    TShowClothGroup clothGroup = new TShowClothGroup();
                    clothGroup.doDecode(DataIn);
                    // Add throws on a role ID that appears twice in this table.
                    m_dicRoleClothes.Add(nRoleID, clothGroup);
                }
            }

            nClothCount = DataIn.GetUShort();
            if (nClothCount > 0)
            {
                m_dicRoleScore = new Dictionary<uint, Dictionary<byte, byte>>();
                for (int i = 0; i < nClothCount; ++i)
                {
                    uint nRoleID = DataIn.GetUInt();
                    // A role with zero judges is still added, with a null score map as its value.
                    Dictionary<byte, byte> dicJudeScore = null;
                    ushort nJudgeCount = DataIn.GetUShort();
                    if (nJudgeCount > 0)
                    {
                        dicJudeScore = new Dictionary<byte, byte>();
                        // For example, two judges sending (1,8) and (2,9) give this role the map
                        // {1:8, 2:9}.
                        for (int j = 0; j < nJudgeCount; ++j)
                        {
                            byte nJudeID = DataIn.GetByte();
                            byte nScore = DataIn.GetByte();
                            dicJudeScore.Add(nJudeID, nScore);
                        }
                    }
                    m_dicRoleScore.Add(nRoleID, dicJudeScore);
                }
            }
        }
    }

    /// <summary>
    /// T台比赛记录组
    /// </summary>
    public class TShowRecordGroup
    {
        /// <summary>
        /// 舞团ID
        /// </summary>
        public uint m_nDanceGroupID;

        /// <summary>
        /// 所有出场玩家ID列表
        /// </summary>
        public List<uint> m_listPlayersID;

        /// <summary>
        /// 所有出场玩家是否波比列表
        /// </summary>
        public List<bool> m_listPlayersIsBody;

        /// <summary>
        /// 角色ID到名字的映射
        /// </summary>
        public Dictionary<uint, string> m_dicNames = null;

        /// <summary>
        /// 对决记录列表
        /// </summary>
        public List<TShowRecordRound> m_listRounds;

        public TShowRecordGroup() { }
        /// <summary>
        /// Reads the group ID, then the players, names and rounds, each block preceded by its own
        /// ushort count.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDanceGroupID = DataIn.GetUInt();
            ushort nPlayerCount = DataIn.GetUShort();
            if (nPlayerCount > 0)
            {
                m_listPlayersID = new List<uint>();
                m_listPlayersIsBody = new List<bool>();
                // Each player entry is an ID followed by a flag byte, so the two lists stay
                // index-aligned: the flag at index i belongs to the player at index i.
                for (int i = 0; i < nPlayerCount; ++i)
                {
                    m_listPlayersID.Add(DataIn.GetUInt());
                    // Only a byte equal to 1 counts as true.
                    m_listPlayersIsBody.Add(DataIn.GetByte() == 1);
                }
            }

            // Names come as a separate table of role ID and string pairs, so names are looked up
            // by role ID rather than by list position.
            ushort nNameCount = DataIn.GetUShort();
            if (nNameCount > 0)
            {
                m_dicNames = new Dictionary<uint, string>();
                for (int i = 0; i < nNameCount; ++i)
                {
                    uint nRoleID = DataIn.GetUInt();
                    string strName = DataIn.GetPerfixString();
                    m_dicNames.Add(nRoleID, strName);
                }
            }

            ushort nRoundCount = DataIn.GetUShort();
            if (nRoundCount > 0)
            {
                m_listRounds = new List<TShowRecordRound>();
                for (int i = 0; i < nRoundCount; ++i)
                {
                    TShowRecordRound round = new TShowRecordRound();
                    // Each round decodes its full nested tables before the next round starts.
                    round.doDecode(DataIn);
                    m_listRounds.Add(round);
                }
            }
        }
    }

    /// <summary>
    /// T台比赛记录
    /// </summary>
    public class TShowRecord
    {
        /// <summary>
        /// 是不是随机
        /// </summary>
        public bool m_bRandom;

        /// <summary>
        /// 获胜舞团的ID
        /// </summary>
        public uint m_nWinGroup;

        /// <summary>
        /// 团ID到玩家比赛信息的映射
        /// </summary>
        public Dictionary<uint, TShowRecordGroup> m_dicGroups;

        public TShowRecord() { }

        /// <summary>
        /// Reads the random flag with GetBool, then the winning group ID, then a ushort count of
        /// groups.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_bRandom = DataIn.GetBool();
            m_nWinGroup = DataIn.GetUInt();
            ushort nCount = DataIn.GetUShort();
            if (nCount > 0)
            {
                m_dicGroups = new Dictionary<uint, TShowRecordGroup>();
                for (int i = 0; i < nCount; ++i)
                {
                    // The group ID appears both as this key and again inside the group, where
                    // TShowRecordGroup reads its own m_nDanceGroupID.
                    uint nGroupID = DataIn.GetUInt();
                    TShowRecordGroup info = new TShowRecordGroup();
                    info.doDecode(DataIn);
                    m_dicGroups.Add(nGroupID, info);
                }
            }
        }
    }
}
