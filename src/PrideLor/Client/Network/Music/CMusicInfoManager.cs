using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Music
{
    /// <summary>
    /// Songs and the stages (song, mode, level, star) they can be danced in. The file holds the song
    /// table, then a ushort stage count and that many CMusicStage rows. The new/hot boards and the
    /// guide songs come from the server after login.
    /// </summary>
    public class CMusicInfoManager : StaticDataMgrBase
    {
        private static CMusicInfoManager s_MusicDataMgr = new CMusicInfoManager();

        private Dictionary<uint, CMusicInfo> m_Musics = new Dictionary<uint, CMusicInfo>();
        private List<CMusicStage> m_Stages = new List<CMusicStage>();
        private Dictionary<ushort, CMusicBoard> m_Boards = new Dictionary<ushort, CMusicBoard>();
        private List<GuideMusicInfo> m_GuideMusic = new List<GuideMusicInfo>();

        public static CMusicInfoManager MusicDataMgr
        {
            get { return s_MusicDataMgr; }
        }

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CMusicInfo>(file, m_Musics);
            m_Stages.Clear();
            ushort num = file.ReadUShort();
            for (ushort i = 0; i < num && !file.IsFailed; ++i)
            {
                CMusicStage stage = new CMusicStage();
                stage.Load(ref file);
                m_Stages.Add(stage);
            }
            return !file.IsFailed;
        }

        public CMusicInfo GetMusicByID(ushort nMusicID)
        {
            CMusicInfo info;
            return m_Musics.TryGetValue(nMusicID, out info) ? info : null;
        }

        /// <summary>
        /// Adds the stars of every stage in the given mode and level to list.
        /// </summary>
        public void GetMusicExList(byte nMode, byte nLevel, ref List<CMusicEX> list)
        {
            if (list == null)
            {
                list = new List<CMusicEX>();
            }
            foreach (CMusicStage stage in m_Stages)
            {
                if (stage.m_nModeID == nMode && stage.m_nLevel == nLevel)
                {
                    list.Add(stage.m_InfoEX);
                }
            }
        }

        /// <summary>
        /// Buffer layout: ushort board count and CMusicBoard rows, then ushort guide count and
        /// GuideMusicInfo rows.
        /// </summary>
        public void LoadBoard(NetReadBuffer buffer)
        {
            DestoryBoard();
            if (buffer == null)
            {
                return;
            }
            ushort num = buffer.GetUShort();
            for (ushort i = 0; i < num; ++i)
            {
                CMusicBoard board = new CMusicBoard();
                board.Load(buffer);
                m_Boards[board.m_nMusicID] = board;
            }
            num = buffer.GetUShort();
            for (ushort i = 0; i < num; ++i)
            {
                GuideMusicInfo guide = new GuideMusicInfo();
                guide.Load(buffer);
                m_GuideMusic.Add(guide);
            }
        }

        public void DestoryBoard()
        {
            m_Boards.Clear();
            m_GuideMusic.Clear();
        }

        public CMusicBoard GetMusicBoard(ushort nMusicID)
        {
            CMusicBoard board;
            return m_Boards.TryGetValue(nMusicID, out board) ? board : null;
        }

        public bool CheckIsGuideMusic(byte nMode, ushort nMusicID)
        {
            foreach (GuideMusicInfo guide in m_GuideMusic)
            {
                if (guide.m_Mode == nMode && guide.m_ListSongID.Contains(nMusicID))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
