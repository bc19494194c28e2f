/*
 * Builds a list of display entries for the song chooser, hands it to a draggable grid, and scrolls
 * the panel so the selected song's cell lines up with the dock. BuildSongList puts a random-choice
 * entry with ID 0 first. It then appends the songs for the current mode and level, grouped by
 * board value and ordered by name. ResetSongList rebuilds that list only when the mode, level or
 * song has changed, but always re-adds every entry to the grid. A guide step can override the
 * selected song and lock dragging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Data.Tips;

public class MusicShowInfo
{
    public int musicID;
    public string musicName = "";
    public string musicSinger = "";
    public int musicDuration;
    public int musicBpm;
    public SongLevel musicLevel;
    public SongStar musicStar;
    public string musicIcon = "";
}

public class MusicChooseUI_SongGrid : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    [SerializeField]
    private MusicChooseUI_Control m_Control = null;
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    [SerializeField]
    private UIDraggableGrid m_SongGrid = null;
    [SerializeField]
    private Transform m_Dock = null;

    /// <summary>
    /// Mode, level and song of the last ResetSongList. When all three match and the grid was set up
    /// before, the entry list is reused.
    /// </summary>
    private SongMode mSongMode;
    private SongLevel mSongLevel;
    private int mSongId;

    private List<MusicShowInfo> m_showList = new List<MusicShowInfo>();

    /// <summary>
    /// False until ResetSongList first completes; it forces a list build and an initial scroll.
    /// </summary>
    private bool m_HasInit=false;

    /// <summary>
    /// Per-axis mask for the scroll offset: 1 on axes the panel scrolls on, 0 on axes whose panel
    /// scale is about zero.
    /// </summary>
    private Vector3 mScale = Vector3.zero;

    void Awake()
    {
        m_SongGrid.InitOffset(m_Shifting);

        // The order (control, panel, own transform) matters: MusicChooseUI_SongItem.OnCellCreate
        // reads the attach data at indices 0, 1 and 2 and casts them to these types.
        m_SongGrid.AttachData(m_Control);
        m_SongGrid.AttachData(m_DragPanel);
        m_SongGrid.AttachData(this.transform);

        m_HasInit = false;

        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0f) ? 0f : 1f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0f) ? 0f : 1f;
    }

    private void BuildSongList(int song, SongMode mode, SongLevel level)
    {
        m_showList.Clear();

        // The random-choice entry comes first, with ID 0, no singer and the requested level, so
        // the list is never empty.
        AddSongItem(0, SystemTips.GetTipsContent("Room_Random"), "", 0, 0, level, SongStar.None, "t_song0002", "fristUI_choice_gequ");

        //得到曲目列表
        List<CMusicEX> mmlist = new List<CMusicEX>();
        CMusicInfoManager.MusicDataMgr.GetMusicExList((byte)mode, (byte)level, ref mmlist);

        // Three buckets keyed by song name, one per board value; songs with no board record go to
        // bucket 0.
        SortedDictionary<string, CMusicEX>[] m_sorteDic = new SortedDictionary<string,CMusicEX>[3];
        for (int i = 0; i < 3; i++)
        {
            m_sorteDic[i] = new SortedDictionary<string, CMusicEX>();
        }

        for (int i = 0; i < mmlist.Count; i++)
        {
            PrideLor.Client.Network.Music.CMusicInfo mii = CMusicInfoManager.MusicDataMgr.GetMusicByID(mmlist[i].m_nMusicID);
            // Songs the music table can't resolve by ID are left out of every bucket.
            if (mii != null)
            {
                CMusicBoard mb = CMusicInfoManager.MusicDataMgr.GetMusicBoard(mmlist[i].m_nMusicID);
                if (mb != null)
                {
                    // Songs sharing a name in one bucket are kept side by side. Board values must
                    // lie in 0..2 to index the array.
                    AddSorted(m_sorteDic[(byte)mb.Board], mii.m_strMusicName, mmlist[i]);
                }
                else
                {
                    AddSorted(m_sorteDic[0], mii.m_strMusicName, mmlist[i]);
                }
            }
        }

        // With the full package, every non-guide song is listed: bucket 2 first and bucket 0 last,
        // each bucket in name order.
        if (CommonValue.s_PackageType == Package_Type.All)
        {
            for (int i = 2; i >= 0; i--)
            {
                foreach (var kv in m_sorteDic[i])
                {
                    // Guide songs for this mode are never shown in the list.
                    if (CMusicInfoManager.MusicDataMgr.CheckIsGuideMusic((byte)mode, kv.Value.m_nMusicID))
                        continue;

                    CMusicInfo mCMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(kv.Value.m_nMusicID);
                    if (mCMusicInfo != null)
                    {
                        AddSongItem(mCMusicInfo.m_nMusicID, mCMusicInfo.m_strMusicName, mCMusicInfo.m_strSingerName, mCMusicInfo.m_nTime, mCMusicInfo.m_nBpm, level, (SongStar)kv.Value.m_nStar, mCMusicInfo.m_strIcon, mCMusicInfo.m_strAtlas);
                    }
                }
            }
        }
        else
        {
            // Otherwise the songs flagged new come first, in the same bucket and name order, and
            // the rest follow sorted by music ID.
            for (int i = 2; i >= 0; i--)
            {
                foreach (var kv in m_sorteDic[i])
                {
                    if (CMusicInfoManager.MusicDataMgr.CheckIsGuideMusic((byte)mode, kv.Value.m_nMusicID))
                        continue;

                    CMusicInfo mCMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(kv.Value.m_nMusicID);
                    if (mCMusicInfo != null)
                    {
                        if (mCMusicInfo.m_bIsNew)
                            AddSongItem(mCMusicInfo.m_nMusicID, mCMusicInfo.m_strMusicName, mCMusicInfo.m_strSingerName, mCMusicInfo.m_nTime, mCMusicInfo.m_nBpm, level, (SongStar)kv.Value.m_nStar, mCMusicInfo.m_strIcon, mCMusicInfo.m_strAtlas);
                    }
                }
            }

            /* 非新玩家增加本地ID排序 begin*/
            List<CMusicEX> tmpmmlist = new List<CMusicEX>();
            for (int i = 2; i >= 0; i--)
            {
                foreach (var kv in m_sorteDic[i])
                {
                    if (CMusicInfoManager.MusicDataMgr.CheckIsGuideMusic((byte)mode, kv.Value.m_nMusicID))
                        continue;

                    CMusicInfo mCMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(kv.Value.m_nMusicID);
                    if (mCMusicInfo != null)
                    {
                        if (mCMusicInfo.m_bIsNew)
                            continue;

                        tmpmmlist.Add(kv.Value);
                    }
                }
            }

            tmpmmlist.Sort(delegate(CMusicEX a, CMusicEX b)
            {
                //值一样，排序结果为谁也不在谁的前面
                return a.m_nMusicID.CompareTo(b.m_nMusicID);
            });
            for (int i = 0; i < tmpmmlist.Count; i++)
            {
                ///添加
                CMusicInfo mCMusicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(tmpmmlist[i].m_nMusicID);
                AddSongItem(mCMusicInfo.m_nMusicID, mCMusicInfo.m_strMusicName, mCMusicInfo.m_strSingerName, mCMusicInfo.m_nTime, mCMusicInfo.m_nBpm, level, (SongStar)tmpmmlist[i].m_nStar, mCMusicInfo.m_strIcon, mCMusicInfo.m_strAtlas);
            }
            /* 非新玩家增加本地ID排序 end*/
        }
    }

    /// <summary>
    /// Makes name keys unique by appending spaces. A second song named Star is stored under "Star "
    /// with one trailing space, and a third under two spaces.
    /// </summary>
    private static void AddSorted(SortedDictionary<string, CMusicEX> dic, string name, CMusicEX ex)
    {
        string key = name;
        while (dic.ContainsKey(key))
            key += " ";
        dic.Add(key, ex);
    }

    //添加歌曲项内容
    private void AddSongItem(int musicID, string musicName, string singer, int duration, int bpm,
        SongLevel level, SongStar star, string icon, string atlas)
    {
        MusicShowInfo info = new MusicShowInfo();
        info.musicID = musicID;
        info.musicName = musicName;
        info.musicSinger = singer;
        info.musicDuration = duration;
        info.musicBpm = bpm;
        info.musicLevel = level;
        info.musicStar = star;
        info.musicIcon = icon;
        m_showList.Add(info);
    }

    /// <summary>
    /// Returns a cell's local position in the grid from its list index, so a position is known
    /// before the grid builds the cell. With MaxPerLine 3 and index 7, row is 1 and column is 2. A
    /// vertical grid then gives (2 × CellWidth, -1 × CellHeight) and any other mode gives (1 ×
    /// CellWidth, -2 × CellHeight), each plus CellOffset.
    /// </summary>
    private Vector3 CalcuSongPos(int index)
    {
        Vector3 pos = Vector3.zero;

        int row = index % m_SongGrid.MaxPerLine;
        int column = index / m_SongGrid.MaxPerLine;
        if (m_SongGrid.GridMode == UIDraggableGrid.DragMode.Vertical)
        {
            pos = new Vector3(column * m_SongGrid.CellWidth, 0f - row * m_SongGrid.CellHeight, 0f);
        }
        else
        {
            pos = new Vector3(row * m_SongGrid.CellWidth, 0f - column * m_SongGrid.CellHeight, 0f);
        }

        pos += m_SongGrid.CellOffset;
        return pos;
    }

    public void ResetSongList(int song, SongMode mode, SongLevel level)
    {
        //跳舞台中间的按钮不动，则在返回歌曲选择界面时，不建新的item，使dragpanel不变
        if (!m_HasInit || mSongMode != mode || mSongLevel != level || mSongId != song)
        {
            BuildSongList(song, mode, level);
        }

        // The grid is refilled on every call, even when the entry list was reused.
        m_SongGrid.ClearData();

        int first = -1;

        // Dragging is re-enabled by default; only a matched guide song turns it off again below.
        m_DragPanel.enabled = true;

        ushort guideSongID = 0;
        // While the guide quest state is below 4 and this player is the host, a guide song found
        // in the music table replaces the normal selection. In the tradition step this applies
        // only to tradition mode; in the dance step it applies to any mode.
        if (NewGuideData.m_GuideQuestState < 4 && RoomData.IsHost)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition)
            {
                if (NewGuideData.m_GuideQuestParam != 0
                    && mode == SongMode.Tradition)
                {
                    CMusicInfo mi = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)NewGuideData.m_GuideQuestParam);
                    if (mi != null)
                    {
                        guideSongID = (ushort)NewGuideData.m_GuideQuestParam;
                        m_DragPanel.enabled = false;
                    }
                }
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance)
            {
                if (NewGuideData.m_GuideQuestParam != 0)
                {
                    CMusicInfo mi = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)NewGuideData.m_GuideQuestParam);
                    if (mi != null)
                    {
                        guideSongID = (ushort)NewGuideData.m_GuideQuestParam;
                        m_DragPanel.enabled = false;
                    }
                }
            }
        }

        for (int i = 0; i < m_showList.Count; i++)
        {
            MusicShowInfo info = m_showList[i];
            m_SongGrid.AddData(info);

            // When a guide song is set, the song argument plays no part in choosing the index.
            if (guideSongID != 0)
            {
                if (info.musicID == guideSongID)
                {
                    first = i;
                }
            }
            else if (info.musicID == song)
            {
                first = i;
            }
        }

        //之前歌曲删除了，不管怎样，默认选为随机 BUG:0012100: [歌曲列表]：上一首点掉，选择－ > 会报错
        if (first == -1)
        {
            // The fallback points at the random entry and resets the control's pending song to
            // match.
            first = 0;
            m_Control.mTempSong = 0;
            song = m_Control.mTempSong;
        }

        // Stored after the fallback, so a missing song is remembered as 0 and the next call with
        // the same missing ID rebuilds the list.
        mSongMode = mode;
        mSongLevel = level;
        mSongId = song;
        //默认选中第一首歌
        if (first >= 0)
        {
            Vector3 relative = CalcuSongPos(first);
            //还未添加到dragpanel
            Vector3 posInPanel = m_SongGrid.transform.TransformPoint(relative);
            Vector3 localPos = m_DragPanel.cachedTransform.InverseTransformPoint(posInPanel);
            //所在的dragpanel的位置
            Vector3 destPos = m_DragPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            // Scrolls only when the target cell is above the dock, is lower than the dock by more
            // than the clip height less one cell, or on the first call. With the dock at y 0, a
            // clip height of 400 and cells 100 high, the limit is -300. A cell at y -250 stays
            // put, while one at y -350 moves up by 350.
            if (localPos.y > destPos.y ||
                localPos.y < (destPos.y - (m_DragPanel.panel.clipRange.w - m_SongGrid.CellHeight))
                ||
                !m_HasInit
                )
            {
                //首次需要进行位置调整
                Vector3 diff = destPos - localPos;
                // Zeroes the offset on axes the panel doesn't scroll on.
                diff.Scale(mScale);
                m_DragPanel.MoveRelative(diff, true);
            }

            // RefreshGrid comes after the panel move, so it sees the new scroll position.
            m_SongGrid.RefreshGrid();
            m_HasInit = true;
        }
    }

    private static Comparison<CMusicEX> dfm;
}
