/*
 * Holds the conditions a quest sets for playing a piece of music, and fills part of them from a
 * binary stream. ReadDoc reads fields in a fixed order that differs from their declaration order
 * and ends with a clothing table. Fields that ReadDoc does not read are set only through their
 * properties.
 */
using System;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Quest
{
    public class CQuestMusic
    {
        private System.UInt16 m_nMusicID;		// ID
        private System.UInt16 m_nQuantityRequired;		// 剩余数量
        private System.UInt16 m_nSceneFriendCount;		// 室内跳舞朋友数量需求
        private System.Boolean m_bSceneLover;		// 室内跳舞恋人需求
        private System.UInt16 m_nSceneDanceGroup;		// 室内跳舞组合需求
        private System.Int32 m_nEvalLevel;		// 明星秀评价
        private System.Boolean m_bFreeBattle;		// 随心舞不需破关
        private System.Boolean m_bTeamBattle;		// 组合舞（暂时没用）
        private System.UInt16 m_nDanceCount;		// 至少舞几次
        private System.Byte m_nModelID;		// 模式
        private System.Byte m_nSceneID;		// 场景
        private System.Byte m_nDifficulty;		// 难度
        private System.Byte m_nMinPlayerNum;		// 需几个人
        private System.Byte m_nMinRank;		// 需拿几个名次（第 ？ 个）
        private System.UInt32 m_nMinScore;		// 需达到分数（同时满足其他条件）
        private System.UInt16 m_nMinPerfect;		// PERFECT次数需求
        private System.UInt16 m_nMinConPerfect;		// 连续PERFECT次数需求
        private System.UInt16 m_nMaxFail;		// 允许最大Fail个数(m_bFreeBattle=1时无效)
        private System.UInt16 m_nMinCombo;		// COMBO次数需求（同时满足其他条件）
        private System.Boolean m_bConRequired;		// 连续完成需求（true = 连续）
		/// <summary>
		/// Created non-empty here so Cloth is not null before ReadDoc runs; ReadDoc passes it by
		/// ref, so the helper may fill it or replace it.
		/// </summary>
		private System.Collections.Hashtable s_Cloth=new System.Collections.Hashtable();		// 需要衣服(暂时无效)
        public CQuestMusic()
        {
        }
        public System.UInt16 MusicID
        {
            get { return m_nMusicID; }
            set { m_nMusicID = value; }

        }
        public System.UInt16 QuantityRequired
        {
            get { return m_nQuantityRequired; }
            set { m_nQuantityRequired = value; }

        }
        public System.UInt16 SceneFriendCount
        {
            get { return m_nSceneFriendCount; }
            set { m_nSceneFriendCount = value; }

        }
        public System.Boolean SceneLover
        {
            get { return m_bSceneLover; }
            set { m_bSceneLover = value; }

        }
        public System.UInt16 SceneDanceGroup
        {
            get { return m_nSceneDanceGroup; }
            set { m_nSceneDanceGroup = value; }

        }
        public System.Int32 EvalLevel
        {
            get { return m_nEvalLevel; }
            set { m_nEvalLevel = value; }

        }
        public System.Boolean FreeBattle
        {
            get { return m_bFreeBattle; }
            set { m_bFreeBattle = value; }

        }
        public System.Boolean TeamBattle
        {
            get { return m_bTeamBattle; }
            set { m_bTeamBattle = value; }

        }
        public System.UInt16 DanceCount
        {
            get { return m_nDanceCount; }
            set { m_nDanceCount = value; }

        }
        public System.Byte ModelID
        {
            get { return m_nModelID; }
            set { m_nModelID = value; }

        }
        public System.Byte SceneID
        {
            get { return m_nSceneID; }
            set { m_nSceneID = value; }

        }
        public System.Byte Difficulty
        {
            get { return m_nDifficulty; }
            set { m_nDifficulty = value; }

        }
        public System.Byte MinPlayerNum
        {
            get { return m_nMinPlayerNum; }
            set { m_nMinPlayerNum = value; }

        }
        public System.Byte MinRank
        {
            get { return m_nMinRank; }
            set { m_nMinRank = value; }

        }
        public System.UInt32 MinScore
        {
            get { return m_nMinScore; }
            set { m_nMinScore = value; }

        }
        public System.UInt16 MinPerfect
        {
            get { return m_nMinPerfect; }
            set { m_nMinPerfect = value; }

        }
        public System.UInt16 MinConPerfect
        {
            get { return m_nMinConPerfect; }
            set { m_nMinConPerfect = value; }

        }
        public System.UInt16 MaxFail
        {
            get { return m_nMaxFail; }
            set { m_nMaxFail = value; }

        }
        public System.UInt16 MinCombo
        {
            get { return m_nMinCombo; }
            set { m_nMinCombo = value; }

        }
        public System.Boolean BConRequired
        {
            get { return m_bConRequired; }
            set { m_bConRequired = value; }

        }
        public System.Collections.Hashtable Cloth
        {
            get { return s_Cloth; }
            set { s_Cloth = value; }

        }
		/// <summary>
		/// Reads the music id, then five bytes (mode, scene, difficulty, player count, rank), a
		/// uint score, four ushorts (perfect, consecutive perfect, fail, combo), a bool and the
		/// quantity, then the cloth table. The stream must follow exactly this layout, or every
		/// later field shifts. Friend count, lover, dance group, evaluation level, free battle,
		/// team battle and dance count are not read here and keep their earlier values.
		/// </summary>
		public void ReadDoc(ref XQFileStream pfs)
		{
            pfs.ReadUShort(ref m_nMusicID);
            pfs.ReadByte(ref m_nModelID);
            pfs.ReadByte(ref m_nSceneID);
            pfs.ReadByte(ref m_nDifficulty);
            pfs.ReadByte(ref m_nMinPlayerNum);
            pfs.ReadByte(ref m_nMinRank);
            pfs.ReadUInt(ref m_nMinScore);
            pfs.ReadUShort(ref m_nMinPerfect);
            pfs.ReadUShort(ref m_nMinConPerfect);
            pfs.ReadUShort(ref m_nMaxFail);
            pfs.ReadUShort(ref m_nMinCombo);
            pfs.ReadBool(ref m_bConRequired);
            // In the stream the quantity follows the bool, not the music id it is declared next
            // to.
            pfs.ReadUShort(ref m_nQuantityRequired);
            // The cloth table is read last, so it must be the final part of the record.
            ReadAndWriteTool.ReadItemToHashtable(ref s_Cloth, ref pfs);
		} 
    }
}
