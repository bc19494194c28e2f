/*
 * Runs the post-match result window. When shown, it fills the rank slots from the player list
 * passed in the window data and shows the local player's place, grade and hit counts through the
 * detail panel. It then switches on one of the team, lantern or heart-beat side panels and opens
 * any end-of-room rewards. A 30-second countdown in Update, or the back button, leads to
 * OnQuitResult, which picks the exit path from the room type. The mInQuiting flag, set by the quit
 * paths, stops the countdown and makes both quit methods ignore repeat calls.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Setting;

public class MatchResultUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTime;
    [SerializeField]
    private MatchResultUI_Rank[] m_MatchRank;
    [SerializeField]
    private MatchResultUI_Detail m_MatchDetail;
    [SerializeField]
    private UISprite m_MyRank;
    [SerializeField]
    private UISprite m_MyGrade;
    [SerializeField]
    private PlayMakerFSM m_FSM;
	[SerializeField]
	private Transform m_PhotoCaptureDock;
    [SerializeField]
    private TeamMatchResultUI_Control mTeamMatchResultCtrl;
    [SerializeField]
    private HeartBeatScoreUI_Control m_HeartBeatResult;
    [SerializeField]
    private LanternResultUI_Control m_LanternResultCtrl;
    [SerializeField]
    private UIImageButton m_GameCenterBtn;

    /// <summary>
    /// Set once a quit path starts; while it is true, Update stops counting down and QuitResult and
    /// QuitToBigMama do nothing. It is reset to false on each show.
    /// </summary>
    private bool mInQuiting = false;
    /// <summary>
    /// Seconds left before the window quits on its own; reset to 30 on each show.
    /// </summary>
    private float mWaitTime = 30f;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_score; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraNoFocus();
        }

        // ExData is cast to a List of RoomPlayer; in NORMAL dance mode it must not be null, since
        // its Count is read.
        PrepareRankInfo(wndData.ExData);

        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock);

        base.OnShowWnd(wndData);

        // 如果我是群组玩家显示群组评分界面
        if (RoomData.Me != null
            && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            // Only dancers get the group score animation: the FSM object is enabled and sent the
            // play event, while other roles have it hidden.
            m_FSM.gameObject.SetActive(true);
            m_FSM.Fsm.Event("play");
        }
        else
        {
            m_FSM.gameObject.SetActive(false);
        }

        // The room-end reward window opens whenever the room holds one; a Lantern room can then
        // open a second reward window for its stage rewards.
        if (RoomData.RoomEndReward != null)
        {
            UIMgr.ShowUISync(UIFlag.ui_reward, RoomData.RoomEndReward);
        }

        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            ShowLanternEndReward();
        }

        // Reset here so a window shown again after a quit counts down a fresh 30 seconds.
        mInQuiting = false;
        mWaitTime = 30f;

        m_GameCenterBtn.gameObject.SetActive(false);
    }

    public override void OnHideWnd()
    {
        // Undoes the photo capture attached in OnShowWnd and turns cloth effects back on: room
        // players unconditionally, other players according to the light-effect setting.
        PhotoCaptureControl.DettachPhotoCapture();

        RoomData.ShowClothEffect(true);
        PlayerManager.ShowClothEffect(PlayerSetting.ShowLightEffect);

        base.OnHideWnd();
    }

    /// <summary>
    /// 由MatchResultUI_Rank调用。
    /// </summary>
    public void RequestCompareWithOther(RoomMark markInfo, RoomPlayer playerInfo)
    {
        m_MatchDetail.SetVsOtherDetail(markInfo, playerInfo);
    }

    /// <summary>
    /// Fills the rank slots and picks the side panel. HeartBeat songs go to
    /// PrepareHeartBeatRankInfo. Other songs use the dance mode: NORMAL places players by their
    /// place and TEAM by team result. Lantern rooms then show the lantern panel and other rooms the
    /// team panel.
    /// </summary>
    private void PrepareRankInfo(object obj)
    {
        // 赋值
        List<RoomPlayer> list = obj as List<RoomPlayer>;

        m_MatchDetail.SetStaticLabel(RoomData.PlaySongMode);

        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            int m = 0;
            bool[] shownSlots = new bool[m_MatchRank.Length];
            RoomDanceMode danceMode = RoomData.DanceMode;
            if (danceMode == RoomDanceMode.NORMAL)
            {
                // Each player with a place who is not a boss goes into slot Place - 1, so places
                // must run from 1 to the slot count, and two players with the same place end in
                // one slot. Example: places 1, 2 and 4 fill slots 0, 1 and 3.
                for (int i = 0, n = list.Count; i < n; i++)
                {
                    RoomPlayer info = list[i];
                    if (info != null
                        && info.MarkInfo.Place > 0u
                        && info.IsBoss == false)
                    {
                        m++;
                        bool isMe = info == RoomData.Me;
                        m_MatchRank[info.MarkInfo.Place - 1].gameObject.SetActive(true);
                        shownSlots[info.MarkInfo.Place - 1] = true;
                        m_MatchRank[info.MarkInfo.Place - 1].RefreshResult(info, isMe);
                        if (info == RoomData.Me)
                        {
                            ShowDetail(info.MarkInfo);
                        }
                    }
                }
                // Hides every slot that holds no shown player's place, so gaps in the places are
                // allowed.
                for (m = 0; m < m_MatchRank.Length; m++)
                {
                    if (!shownSlots[m])
                    {
                        m_MatchRank[m].gameObject.SetActive(false);
                    }
                }

                // Pre-checks another player's slot for a local dancer: the first-place slot when
                // they did not win, else the second-place slot if it is shown. Example: a dancer
                // in place 3 gets slot 0 checked, while the winner gets slot 1.
                if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
                {
                    if (RoomData.Me.MarkInfo.Place != 1u)
                    {
                        m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
                    }
                    else if (m_MatchRank[1].gameObject.activeSelf)
                    {
                        m_MatchRank[1].RankCheckbox.CheckedInstantly = true;
                    }
                }
            }
            else if (danceMode == RoomDanceMode.TEAM)
            {
                PrepareTeamRankInfo();
            }

            if (RoomData.RoomType == CreateRoomType.Lantern)
            {
                m_LanternResultCtrl.gameObject.SetActive(true);
                m_LanternResultCtrl.InitLanternResult();
                mTeamMatchResultCtrl.gameObject.SetActive(false);
                m_HeartBeatResult.gameObject.SetActive(false);
            }
            else
            {
                mTeamMatchResultCtrl.gameObject.SetActive(true);
                mTeamMatchResultCtrl.ShowTeamInfo();
                m_LanternResultCtrl.gameObject.SetActive(false);
                m_HeartBeatResult.gameObject.SetActive(false);
            }
        }
        else
        {
            PrepareHeartBeatRankInfo();

            m_HeartBeatResult.gameObject.SetActive(true);
            m_HeartBeatResult.InitHeartBeatResult();

            m_LanternResultCtrl.gameObject.SetActive(false);
            mTeamMatchResultCtrl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sums each team's marks over the four dancer positions and picks a winner. The winning team's
    /// players are laid out first in place order, then the other team's players right after them.
    /// Example: RED marks 500 + 300 = 800 and BLUE 400 + 450 = 850 make BLUE win, so BLUE fills
    /// slots 0 and 1 and RED slots 2 and 3.
    /// </summary>
    private void PrepareTeamRankInfo()
    {
        // 赋值
		List<RoomPlayer>[] teams = new List<RoomPlayer>[(byte)RoomTeamColor.MAX];
		for (int i = 0; i < (byte)RoomTeamColor.MAX; i++)
        {
            teams[i] = new List<RoomPlayer>();
        }
        // m counts every dancer with a place; slots from m onward are hidden at the end.
        int m = 0;
        uint[] nTotalMakeInfo = new uint[(byte)RoomTeamColor.MAX];
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (info != null
                && info.MarkInfo.Place > 0u)
            {
                m++;
                teams[(byte)(info.TeamColor)].Add(info);

                nTotalMakeInfo[(byte)(info.TeamColor)] += info.MarkInfo.Mark;
            }
        }

        // The list at index 0 keeps its insertion order; every other team is ordered by ascending
        // place, so its best player comes first and takes the team's first slot.
        for (int i = 0; i < (byte)RoomTeamColor.MAX; i++)
        {
            if (i == 0)
            {
                continue;
            }
            teams[i].Sort((a, b) => a.MarkInfo.Place.CompareTo(b.MarkInfo.Place));
        }

        // RED wins ties; BLUE is chosen only when its total is strictly higher.
        RoomTeamColor nWinnerTeamColor = RoomTeamColor.RED;
        if (nTotalMakeInfo[(byte)RoomTeamColor.RED] < nTotalMakeInfo[(byte)RoomTeamColor.BLUE])
        {
            nWinnerTeamColor = RoomTeamColor.BLUE;
        }
        int nPlaerIndex = 0;
        bool isFirstTeam = false;

        bool isWinner = true;
        for (int i = (int)RoomTeamColor.RED; i < (byte)RoomTeamColor.MAX; i++)
        {
            RoomPlayer roomPlayer = null;
            isWinner = true;
            if (i != (byte)nWinnerTeamColor)
            {
                isWinner = false;
            }
            for (int j = 0; j < teams[i].Count; j++)
            {
                isFirstTeam = false;
                roomPlayer = teams[i][j];
                nPlaerIndex = j;
                if (j == 0)
                {
                    isFirstTeam = true;
                }
                // Non-winning players are shifted past the winners' slots by adding only the
                // winner count.
                if (!isWinner)
                {
                    nPlaerIndex += teams[(byte)(nWinnerTeamColor)].Count;
                }
                bool isMe = (roomPlayer == RoomData.Me);
                m_MatchRank[nPlaerIndex].gameObject.SetActive(true);
                m_MatchRank[nPlaerIndex].RefreshResult(roomPlayer, isMe);
                m_MatchRank[nPlaerIndex].RefreshTeamResult(isWinner, isFirstTeam);
                if (roomPlayer == RoomData.Me)
                {
                    ShowDetail(roomPlayer.MarkInfo);
                }
            }
        }

        // RoomData.Me must be set. A loser gets slot 0, the winners' best player, pre-checked; a
        // winner gets the first slot after the winning team, if it is shown.
        if (RoomData.Me.TeamColor != nWinnerTeamColor)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[teams[(byte)nWinnerTeamColor].Count].gameObject.activeSelf)
        {
            m_MatchRank[teams[(byte)nWinnerTeamColor].Count].RankCheckbox.CheckedInstantly = true;
        }

        // Hides the slots past the placed dancers; with three placed dancers, slots 3 onward.
        for (; m < m_MatchRank.Length; m++)
        {
            m_MatchRank[m].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same layout as PrepareTeamRankInfo, but grouped by heart-beat team instead of team colour,
    /// with the winner taken from RoomData.IsHeartBeatWinner rather than from summed marks.
    /// </summary>
    private void PrepareHeartBeatRankInfo()
    {
        List<RoomPlayer>[] teams = new List<RoomPlayer>[(int)(HeartBeatTeam.MAX)];
        for (int i = 0; i < (int)(HeartBeatTeam.MAX); i++)
        {
            teams[i] = new List<RoomPlayer>();
        }
        int m = 0;
        uint[] nTotalMakeInfo = new uint[(int)(HeartBeatTeam.MAX)];
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (info != null
                && info.MarkInfo.Place > 0u)
            {
                m++;
                teams[(byte)(info.HBTeam)].Add(info);

                nTotalMakeInfo[(byte)(info.HBTeam)] += info.MarkInfo.Mark;
            }
        }

        for (int i = 0; i < (int)(HeartBeatTeam.MAX); i++)
        {
            if (i == 0)
            {
                continue;
            }
            teams[i].Sort((a, b) => a.MarkInfo.Place.CompareTo(b.MarkInfo.Place));
        }

        // LEFT wins when RoomData reports it as the heart-beat winner, otherwise RIGHT; no score
        // comparison is made here.
        HeartBeatTeam nWinnerTeamColor = HeartBeatTeam.LEFT;
        if (!RoomData.IsHeartBeatWinner((byte)nWinnerTeamColor))
        {
            nWinnerTeamColor = HeartBeatTeam.RIGHT;
        }
        int nPlaerIndex = 0;
        bool isFirstTeam = false;

        bool isWinner = true;
        for (int i = (int)HeartBeatTeam.LEFT; i < (int)(HeartBeatTeam.MAX); i++)
        {
            RoomPlayer roomPlayer = null;
            isWinner = true;
            if (i != (byte)nWinnerTeamColor)
            {
                isWinner = false;
            }
            for (int j = 0; j < teams[i].Count; j++)
            {
                isFirstTeam = false;
                roomPlayer = teams[i][j];
                nPlaerIndex = j;
                if (j == 0)
                {
                    isFirstTeam = true;
                }
                if (!isWinner)
                {
                    nPlaerIndex += teams[(byte)(nWinnerTeamColor)].Count;
                }
                bool isMe = (roomPlayer == RoomData.Me);
                m_MatchRank[nPlaerIndex].gameObject.SetActive(true);
                m_MatchRank[nPlaerIndex].RefreshResult(roomPlayer, isMe);
                m_MatchRank[nPlaerIndex].RefreshTeamResult(isWinner, isFirstTeam);
                if (roomPlayer == RoomData.Me)
                {
                    ShowDetail(roomPlayer.MarkInfo);
                }
            }
        }

        // As in the team layout, a loser has slot 0 pre-checked and a winner the first slot after
        // the winning team, if shown; RoomData.Me must be set.
        if (RoomData.Me.HBTeam != nWinnerTeamColor)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[teams[(byte)nWinnerTeamColor].Count].gameObject.activeSelf)
        {
            m_MatchRank[teams[(byte)nWinnerTeamColor].Count].RankCheckbox.CheckedInstantly = true;
        }

        for (; m < m_MatchRank.Length; m++)
        {
            m_MatchRank[m].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down only until a quit begins. The label shows whole seconds rounded up to two
    /// digits: 29.4 s left gives 30, and 0.5 s gives 01.
    /// </summary>
    private void Update()
    {
        if (!mInQuiting)
        {
            mWaitTime -= Time.deltaTime;
            // At zero the window quits on its own, the same as pressing back.
            if (mWaitTime <= 0f)
            {
                OnQuitResult();
            }
            else
            {
                m_LabelTime.text = ((int)(mWaitTime + 1)).ToString("D2");
            }
        }
    }

    /// <summary>
    /// Shows the local player's counts and picks their place and grade sprites. Places 1 to 3 each
    /// have their own sprite, and any other place, including 0, uses the fourth. A grade not in the
    /// list keeps the previous grade sprite.
    /// </summary>
    private void ShowDetail(RoomMark markInfo)
    {
        m_MatchDetail.SetMyselfDetail(markInfo);

        if (markInfo.Place == 1)
        {
            m_MyRank.spriteName = "pf_diyi";
        }
        else if (markInfo.Place == 2)
        {
            m_MyRank.spriteName = "pf_dier";
        }
        else if (markInfo.Place == 3)
        {
            m_MyRank.spriteName = "pf_disan";
        }
        else
        {
            m_MyRank.spriteName = "pf_disi";
        }

        if (markInfo.Grade == RoomDanceGrade.D)
        {
            m_MyGrade.spriteName = "pingfen_d";
        }
        else if (markInfo.Grade == RoomDanceGrade.C)
        {
            m_MyGrade.spriteName = "pingfen_c";
        }
        else if (markInfo.Grade == RoomDanceGrade.B)
        {
            m_MyGrade.spriteName = "pingfen_b";
        }
        else if (markInfo.Grade == RoomDanceGrade.A)
        {
            m_MyGrade.spriteName = "pingfen_a";
        }
        else if (markInfo.Grade == RoomDanceGrade.S)
        {
            m_MyGrade.spriteName = "pingfen_s";
        }
        else if (markInfo.Grade == RoomDanceGrade.SS)
        {
            m_MyGrade.spriteName = "pingfen_ss";
        }
    }

    /// <summary>
    /// Back-button handler; it goes through the same room-type dispatch as the timeout.
    /// </summary>
    private void OnBackClick(GameObject obj)
    {
        OnQuitResult();
    }

    /// <summary>
    /// Normal and Lantern rooms quit through QuitResult with room and lobby targets, and BigMama
    /// rooms through QuitToBigMama. Downloads are restarted after the dispatch whatever the room
    /// type.
    /// </summary>
    private void OnQuitResult()
    {
        if (RoomData.RoomType == CreateRoomType.Normal ||
            RoomData.RoomType == CreateRoomType.Lantern)
        {
            QuitResult(UIFlag.ui_room, UIFlag.ui_lobby);
        }
        else if (RoomData.RoomType == CreateRoomType.BigMama)
        {
            QuitToBigMama();
        }
        WWWDownLoader.ReStartAll();
    }

    /// <summary>
    /// If RoomData says the room was already left, the quit tips are read before DestroyRoom clears
    /// the room data, and the game switches to the world scene with lobbyFlag and those tips.
    /// Otherwise the server is sent a quit request with the room type, lantern stage-end data is
    /// cleared and the match-result scene switch runs.
    /// </summary>
    private void QuitResult(UIFlag normalQuit, UIFlag lobbyFlag)
    {
        if (!mInQuiting)
        {
            mInQuiting = true;
            if (RoomData.HasQuit)
            {
                // 返回歌厅时显示提示
                BackToWorldData wndData = new BackToWorldData();
                wndData.m_strTips = RoomData.QuitTips();
                
                // 清除玩家数据
                RoomData.DestroyRoom();

                //回到Lobby的切换方法
                SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(lobbyFlag, wndData));
            }
            else
            {
                // 向服务器发送退出房间请求 
                GameMsg_C2S_QuitMarkAward msg = new GameMsg_C2S_QuitMarkAward()
                {
                    m_nRoomType = (byte)RoomData.RoomType
                };
                NetworkMgr.SendMsg(msg);

                LanternData.ClearLanternStageEndData();
                                
                SceneSwitchMgr.TrySwitch(new MatchResultSceneSwitch());
            }
        }
    }
    
    /// <summary>
    /// Like the normal quit path, but it sends the quit request without checking RoomData.HasQuit,
    /// clears no lantern data and switches back to the BigMama room.
    /// </summary>
    private void QuitToBigMama()
    {
        if (!mInQuiting)
        {
            mInQuiting = true;

            // 向服务器发送退出房间请求 
            GameMsg_C2S_QuitMarkAward msg = new GameMsg_C2S_QuitMarkAward()
            {
                m_nRoomType = (byte)RoomData.RoomType
            };
            NetworkMgr.SendMsg(msg);            
        
            //回到BigMama的切换方法
            SceneSwitchMgr.TrySwitch(new BigMamaRoomSceneSwitch());
        }
    }

    /// <summary>
    /// Opens a lantern stage-end reward window only when there is at least one item, at least one
    /// piece or a positive coin amount. Money is added as gold coins cast to uint and items go
    /// through SetReward. Pieces are copied into a List of object for the extra data slot.
    /// </summary>
    private void ShowLanternEndReward()
    {
        if (LanternData.m_RewardList.Count > 0
            || LanternData.m_PieceRewardList.Count > 0
            || LanternData.m_Money > 0)
        {
            RewardWndParam data = new RewardWndParam();
            data.m_type = RewardWndType.LanternEndStageReward;

            data.AddMoney(Money_Type.GoldCoin, (uint)LanternData.m_Money);

            data.SetReward(LanternData.m_RewardList);

            List<object> pieceTempList = new List<object>();
            for (int i = 0; i < LanternData.m_PieceRewardList.Count; ++i)
            {
                pieceTempList.Add(LanternData.m_PieceRewardList[i]);
            }
            data.m_ExtraDataList = pieceTempList;

            UIMgr.ShowUISync(UIFlag.ui_reward, data);
        }
    }
}
