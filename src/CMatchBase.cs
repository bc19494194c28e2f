using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// Base of the dance matches. A match reads its stage (the beat chart of RoomData.byteStage, or
/// the mode's stage file when the server sent none), lets the mode put its events on the time
/// line (OnMatchPrepare), then runs the time line with the music clock: each event is sent by
/// name, with the TimeLineElement, to the match object and its children (the mode's animation
/// and sound parts) once its time has come. The match ends at the stage's match time; the
/// server's end message (OnRoomEnd) then shows the results.
/// </summary>
public class CMatchBase : NetMonoBehaviour
{
    [SerializeField]
    protected CMatchMarkBoard m_MarkBoard = null;
    /// <summary>
    /// The teams' totals of a team match, which the mark board keeps up.
    /// </summary>
    [SerializeField]
    protected CMatchTeamScore m_TeamScore = null;
    /// <summary>
    /// The cheers the main player hears at the end: won or lost.
    /// </summary>
    [SerializeField]
    protected AudioClip WinClip = null;
    [SerializeField]
    protected AudioClip LoseClip = null;

    protected bool m_bIsDancer = true;
    protected bool mMatchOpen = false;

    private List<TimeLineElement> m_TimeLine = new List<TimeLineElement>();
    private int m_nNextEvent = 0;
    private bool m_bStart = false;
    private bool m_bEnd = false;
    private float m_fCurrentTime = 0f;
    private float m_fDeltaTime = 0f;
    private bool m_bAdjustTimeNextFrame = false;
    private bool m_bStageParsed = false;
    private float m_fDanceTime = 0f;
    private float m_fDanceSpeed = 1f;

    /// <summary>
    /// The stage of the mode; each mode gives its own reader.
    /// </summary>
    public virtual CMatchStageInfo StageInfo
    {
        get { return null; }
    }

    /// <summary>
    /// The window the mode plays in.
    /// </summary>
    public virtual UIFlag WndID
    {
        get { return UIFlag.ui_rhythm; }
    }

    /// <summary>
    /// True while the time line runs.
    /// </summary>
    public bool IsStart
    {
        get { return m_bStart; }
    }

    /// <summary>
    /// True once the time line has passed the match's end.
    /// </summary>
    public bool IsEnd
    {
        get { return m_bEnd; }
    }

    public bool IsDancer
    {
        get { return m_bIsDancer; }
    }

    public bool MatchOpen
    {
        get { return mMatchOpen; }
    }

    /// <summary>
    /// Seconds of music played.
    /// </summary>
    public float CurrentTime
    {
        get { return m_fCurrentTime; }
    }

    /// <summary>
    /// Seconds the clock moved in this frame.
    /// </summary>
    public float DeltaTime
    {
        get { return m_fDeltaTime; }
    }

    /// <summary>
    /// Whether the beats show their guide marks (the teaching matches).
    /// </summary>
    public virtual bool HasGuide
    {
        get { return ShowGuide(); }
    }

    /// <summary>
    /// Events left on the time line.
    /// </summary>
    public int PendingEventCount
    {
        get { return m_TimeLine.Count - m_nNextEvent; }
    }

    public float DanceTime
    {
        get { return m_fDanceTime; }
    }

    public float DanceSpeed
    {
        get { return m_fDanceSpeed; }
    }

    public virtual bool ShowGuide()
    {
        return false;
    }

    /// <summary>
    /// True when the player may do other things (chat, actions): before the match starts and
    /// after it ends.
    /// </summary>
    public virtual bool InFreeTime()
    {
        return !m_bStart;
    }

    #region life cycle

    private void Awake()
    {
        if (m_MarkBoard != null)
        {
            m_MarkBoard.InitTeamScore(m_TeamScore);
        }
        OnAwake();
    }

    private void Update()
    {
        OnUpdate();
    }

    public virtual void OnAwake()
    {
    }

    /// <summary>
    /// Moves the clock on by the frame's time and fires the events that are due, in time order.
    /// </summary>
    public virtual void OnUpdate()
    {
        if (!m_bStart)
        {
            m_fDeltaTime = 0f;
            return;
        }

        m_fDeltaTime = Time.deltaTime;
        if (m_bAdjustTimeNextFrame)
        {
            // No audio clock here: the frame clock is the music clock.
            m_bAdjustTimeNextFrame = false;
        }
        m_fCurrentTime += m_fDeltaTime;
        RunDueEvents();
    }

    private void RunDueEvents()
    {
        while (m_bStart && m_nNextEvent < m_TimeLine.Count && m_TimeLine[m_nNextEvent].m_Time <= m_fCurrentTime)
        {
            TimeLineElement tle = m_TimeLine[m_nNextEvent];
            ++m_nNextEvent;
            gameObject.BroadcastMessage(tle.m_functionName, tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Reads the stage, lets the mode lay out its time line and starts the clock. The window
    /// steps it, one step a frame.
    /// </summary>
    public IEnumerator InitMatch()
    {
        m_TimeLine.Clear();
        m_nNextEvent = 0;
        m_bStart = false;
        m_bEnd = false;
        m_fCurrentTime = 0f;

        CMatchStageInfo stageInfo = StageInfo;
        if (stageInfo != null && !m_bStageParsed)
        {
            // The window (UIMgr.LoadMatch) may have read the stage already.
            if (!stageInfo.HasRead)
            {
                byte[] stage = RoomData.byteStage;
                if (stage == null || stage.Length == 0)
                {
                    stage = StageFile.Load(RoomData.PlaySongMode);
                }
                if (stage != null && stage.Length > 0)
                {
                    stageInfo.LoadStageInfo(stage);
                }
            }
            stageInfo.ParseStageInfo();
            m_bStageParsed = true;
        }
        yield return null;

        RoomPlayer me = RoomData.Me;
        bool isDancer = me == null || me.RoleType == RoleRoomType.Dancer;
        gameObject.BroadcastMessage("OnMatchPrepare", isDancer, SendMessageOptions.DontRequireReceiver);
        yield return null;

        StartMatch();
    }

    /// <summary>
    /// Starts the clock at the first event (count-downs may come before the music's start).
    /// </summary>
    private void StartMatch()
    {
        float startTime = 0f;
        if (m_TimeLine.Count > 0 && m_TimeLine[0].m_Time < startTime)
        {
            startTime = m_TimeLine[0].m_Time;
        }
        m_fCurrentTime = startTime;
        m_bStart = true;
        gameObject.BroadcastMessage("OnMatchBegin", SendMessageOptions.DontRequireReceiver);
        RunDueEvents();
    }

    /// <summary>
    /// The match window closes: the clock stops and the time line is dropped.
    /// </summary>
    public void OnHideMatch()
    {
        m_bStart = false;
        mMatchOpen = false;
        m_TimeLine.Clear();
        m_nNextEvent = 0;
    }

    public void AdjustTimeFromAudioSourceTimeNextFrame()
    {
        m_bAdjustTimeNextFrame = true;
    }

    #endregion

    #region time line

    /// <summary>
    /// Puts an event on the time line; call SortEvent once all are in.
    /// </summary>
    protected void AddEvent(TimeLineElement tle)
    {
        if (tle != null)
        {
            m_TimeLine.Add(tle);
        }
    }

    /// <summary>
    /// Orders the events by time, keeping the order of events at the same time.
    /// </summary>
    protected void SortEvent()
    {
        List<TimeLineElement> pending = m_TimeLine.GetRange(m_nNextEvent, m_TimeLine.Count - m_nNextEvent);
        List<KeyValuePair<int, TimeLineElement>> indexed = new List<KeyValuePair<int, TimeLineElement>>();
        for (int i = 0; i < pending.Count; ++i)
        {
            indexed.Add(new KeyValuePair<int, TimeLineElement>(i, pending[i]));
        }
        indexed.Sort(delegate (KeyValuePair<int, TimeLineElement> a, KeyValuePair<int, TimeLineElement> b)
        {
            int cmp = a.Value.m_Time.CompareTo(b.Value.m_Time);
            return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
        });
        for (int i = 0; i < indexed.Count; ++i)
        {
            m_TimeLine[m_nNextEvent + i] = indexed[i].Value;
        }
    }

    private void AddNamedEvent(string functionName, float time)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = functionName;
        tle.m_Time = time;
        AddEvent(tle);
    }

    protected void AddCountDown(float time, MatchCountDown countDown)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStartCountDown";
        tle.m_Time = time;
        tle.pushParam(countDown);
        AddEvent(tle);
    }

    protected void AddAdjustTime(float time)
    {
        AddNamedEvent("OnAdjustTime", time);
    }

    protected void AddPrepareDance(float time)
    {
        AddNamedEvent("OnPrepareDance", time);
    }

    protected void AddStartDance(float time)
    {
        AddNamedEvent("OnStartDance", time);
    }

    protected void AddMatchEnd(float time)
    {
        AddNamedEvent("OnMatchEnd", time);
    }

    protected void AddShowTimeBegin(float time)
    {
        AddNamedEvent("OnShowTimeBegin", time);
    }

    protected void AddShowTimeEnd(float time)
    {
        AddNamedEvent("OnShowTimeEnd", time);
    }

    protected void AddRoundOver(float time)
    {
        AddNamedEvent("OnRoundOver", time);
    }

    /// <summary>
    /// The dancers dance from danceTime on, at speed times their normal tempo.
    /// </summary>
    protected void OnQueueState(float danceTime, float speed)
    {
        m_fDanceTime = danceTime;
        m_fDanceSpeed = speed > 0f ? speed : 1f;
    }

    private void OnAdjustTime(TimeLineElement tle)
    {
        AdjustTimeFromAudioSourceTimeNextFrame();
    }

    /// <summary>
    /// The music is over: the clock stops and a dancer's match closes, telling the server its dance
    /// has ended (the audience's closes with the server's end).
    /// </summary>
    private void OnMatchEnd(TimeLineElement tle)
    {
        m_bStart = false;
        m_bEnd = true;
        if (m_bIsDancer)
        {
            mMatchOpen = false;
            GameMsg_C2S_EndRoom msg = new GameMsg_C2S_EndRoom();
            msg.m_nRoomType = (byte)RoomData.RoomType;
            NetworkMgr.SendMsg(msg);
        }
    }

    #endregion

    #region room

    /// <summary>
    /// The server ended the room: the results (RoomData's marks) are shown, or the player who
    /// already quit goes back to the lobby. A lantern stage's end shows the stage's score (kept in
    /// LanternData) in place of the match window.
    /// </summary>
    protected virtual void OnRoomEnd(GameMsgBase msgbase)
    {
        m_bStart = false;
        mMatchOpen = false;
        m_bEnd = true;

        ClearMusic();
        if (RoomData.HasQuit)
        {
            BackToLobby();
            return;
        }
        if (msgbase is PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageEnd)
        {
            UIMgr.ShowUISync(UIFlag.ui_lanternstagescore, null, WndID);
            return;
        }
        ShowSettleDown(true);
    }

    /// <summary>
    /// The results of the dancers (their RoomData marks; a dance group challenge's score in its own
    /// window) show, in place of the match window, or over it for a mode that closes its window itself.
    /// </summary>
    protected void ShowSettleDown(bool hideMatch)
    {
        List<RoomPlayer> result = RoomData.GetRoomDancers();
        UIMgr.ShowUISync(RoomData.RoomType == CreateRoomType.Challenge ? UIFlag.ui_dancegroupchallengescore : UIFlag.ui_score, result, hideMatch ? WndID : UIFlag.none);
    }

    /// <summary>
    /// The match's music stops: the clock is no longer driven.
    /// </summary>
    protected void ClearMusic()
    {
        m_bStart = false;
        m_bAdjustTimeNextFrame = false;
    }

    /// <summary>
    /// The player who left during the match goes back to the lobby, told why.
    /// </summary>
    protected void BackToLobby()
    {
        BackToWorldData backData = new BackToWorldData();
        backData.m_strTips = RoomData.QuitTips();
        RoomData.DestroyRoom();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_lobby, backData));
    }

    /// <summary>
    /// Leaves the room in the middle of the match.
    /// </summary>
    protected void OnQuitRoom()
    {
        GameMsg_C2S_NewQuitRoom msg = new GameMsg_C2S_NewQuitRoom();
        msg.m_nQuitTo = (byte)RoomQuitTo.Lobby;
        NetworkMgr.SendMsg(msg);
    }

    #endregion
}
