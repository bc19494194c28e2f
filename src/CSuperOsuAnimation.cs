/*
 * Runs the match visuals of the rhythm stage. Its handlers take a TimeLineElement and spawn
 * operator objects, play the countdown and show-time effects, focus the camera and forward dance
 * messages to the players. Operator and rank-effect objects come from per-type free lists filled
 * in Awake. An operator object calls ReleaseOperator to go back to its list, and OnOperatorEnd
 * feeds each hit rank into m_result, the match marks and the combo display. When a key-ball
 * operator ends with calcEnd set, OnOsuRoundEnd closes the round. Awake must run before any
 * handler, since it builds the lists and the per-seat all-combo FSMs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;

public class CSuperOsuAnimation : MonoBehaviour
{
    /// <summary>
    /// Local position given to the combo display in Awake when the room is a fairy dance; otherwise
    /// its scene placement is kept.
    /// </summary>
    [SerializeField]
    Vector3 m_PosFairyCombo = Vector3.one;

    #region Public Properties
    public CSuperOsuMatch Match
    {
        get { return m_Match; }
    }
    #endregion

    #region Public Methods
    //释放Result对象
    public void ReleaseOperator(GameObject go)
    {
        int nType = 0;
        // Pooled operators are named with their type's integer value (see InitRegulationOpList),
        // so the name picks the list to return to. If parsing fails, TryParse leaves 0, which
        // sends the object to the CLICK list. A broken-slide object, named "4" in OnMatchPrepare,
        // matches no branch and is only moved and deactivated.
        int.TryParse(go.name, out nType);

        //osu操作符切变位置，解决需要回退到透明镜头动画位置问题
        Vector3 pos = go.transform.position;
        pos.z = -0.50f;
        go.transform.position = pos;

        if (nType == 0)
        {
            ReleaseRegulationOp(ESUPEROSU_OPERATOR_TYPE.CLICK, go);
        }
        else if(nType == 1)
        {
            ReleaseRegulationOp(ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE, go); 
        }
        else if (nType == 2)
        {
            ReleaseRegulationOp(ESUPEROSU_OPERATOR_TYPE.LONGPRESS, go);
        }
        // GetRegulationOp reactivates the object when it is handed out again.
        go.SetActive(false);
    }

    public void OnOperatorEnd(GameObject go, CSuperOsuOperator coo, BeatResultRank eRank, bool calcEnd)
    {
        // AddRank must come first so that LatestBeatMark and ComboCount already include this hit
        // when HandleBeatMark reads them.
        m_result.AddRank(eRank);

        //Update Match BeatMark
        m_Match.HandleBeatMark(coo.Round, m_result.LatestBeatMark.Value, m_result.ComboCount.Value);

        //Update Combo info
        if (eRank != BeatResultRank.Null)
        {
            // The display counter is kept apart from m_result: Miss and Bad reset it to 0, and any
            // other non-Null rank adds one, e.g. 4 followed by Perfect gives 5. A Null rank leaves
            // it unchanged.
            if (eRank == BeatResultRank.Miss ||
                eRank == BeatResultRank.Bad)
            {
                m_Combo.ComboCount = 0;
            }
            else
            {
                m_Combo.ComboCount = m_Combo.ComboCount + 1;
            }
        }

        //Begin playe beat fx
        StartCoroutine(PlayRankFx(go.transform, eRank));

        // Only a key-ball operator whose end is counted closes the round; other operators only
        // score.
        if (coo.IsKeyBall && calcEnd)
        {
            OnOsuRoundEnd(coo.Round);
        }
    }

    /// <summary>
    /// Sends HandleRoundMark a 1 for an all-combo round and a 2 otherwise, together with the round
    /// mark and rank read before StartNewRound resets them.
    /// </summary>
    void OnOsuRoundEnd(int roundIndex)
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraNoFocus();
        }

        // A round needs at least one combo to count, e.g. 12 of 12 is all-combo and adds one to
        // AllComboCombo, while 11 of 12 or 0 of 0 resets it to 0.
        bool isAllCombo = (m_result.LatestRoundComboCount.Value == m_result.LatestRoundOperatorCount.Value) && (m_result.LatestRoundComboCount.Value != 0);

        //AllComboCombo update
        if (isAllCombo)
        {
            m_result.AllComboCombo.Value = m_result.AllComboCombo.Value + 1;
        }
        else
        {
            m_result.AllComboCombo.Value = 0;
        }

        //Update Match RoundMark
        m_Match.HandleRoundMark(roundIndex, m_result.LatestRoundMark.Value, isAllCombo ? 1 : 2, m_result.LatestRoundRank);

        //Plat All Combo animation
        if (isAllCombo)
        {
            // The all-combo effect is played only over the local player's seat.
            PlayAllCombo(RoomData.Me.RolePos);
        }

        // Must stay last, because every round value read above belongs to the round that just
        // ended.
        m_result.StartNewRound();
    }

    public void PlayAllCombo(int nPos)
    {
        // Seats outside the array bounds, 0 to 3, are ignored.
        if (nPos < 0 || nPos >= m_AllCombos.Length)
            return;

        m_AllCombos[nPos].SendEvent("PlayAllCombo");
    }
    #endregion

    #region 0sccene data
    //资源
    [SerializeField]
    GameObject m_ClickPrefab = null;
    [SerializeField]
    GameObject m_ShortSlidePrefab = null;
    [SerializeField]
    GameObject m_LongPressPrefab = null;
    [SerializeField]
    GameObject m_BrokenSlidePrefab = null;
    [SerializeField]
    CSuperOsuRankFx[] m_Ranks = null;
    [SerializeField]
    Transform m_OpParent = null;
    [SerializeField]
    CSuperOsuBeginCount m_RoundBeginCount = null;
    [SerializeField]
    CShowTimeFx m_ShowTimeFx = null;
    [SerializeField]
    Animation m_ReadyAni = null;
    [SerializeField]
    Animation m_GoAni = null;
    [SerializeField]
    CSuperOsuCombo m_Combo = null;
    [SerializeField]
    GameObject m_AllCombo = null;
    [SerializeField]
    UIRoot m_UIRoot = null;
    [SerializeField]
    CSuperOsuMatch m_Match = null;

    //运行时控制
    List<CSuperOsuRankFx>[]		m_oRanks;
    /// <summary>
    /// One free list per pooled operator type, indexed by the enum value; only the three regular
    /// types are pooled.
    /// </summary>
    List<GameObject>[]             m_RegulationOps = new List<GameObject>[3];

    /// <summary>
    /// One all-combo FSM per seat, created in Awake only for seats that have a player at that time.
    /// </summary>
    PlayMakerFSM[]                  m_AllCombos = new PlayMakerFSM[4];

    /// <summary>
    /// Set by OnMatchPrepare; FocusCamera does nothing unless it is true.
    /// </summary>
    bool m_bIsDancer = false;

    //数据
    CSuperOsuResult m_result = new CSuperOsuResult();
    #endregion


    /// <summary>
    /// The rank-effect lists are indexed by rank value minus 1, so m_Ranks must be ordered by rank
    /// value, starting from the first rank above Null. The lists are pre-filled with 10 effects per
    /// rank, 20 click and 20 short-slide operators and 10 long-press operators, and they grow on
    /// demand in the Get methods.
    /// </summary>
    void Awake()
    {
        //初始化物体池
        m_oRanks = new List<CSuperOsuRankFx>[m_Ranks.Length]; 
        for (int i = 0; i < m_Ranks.Length; ++i)
        {
            m_oRanks[i] = new List<CSuperOsuRankFx>();
        }
        for (int i = 0; i < m_RegulationOps.Length; i++)
        {
            m_RegulationOps[i] = new List<GameObject>();
        }

        //如果物体池中没有就Instantiate并初始为false
        InitRankFxList(10, BeatResultRank.Miss);
        InitRankFxList(10, BeatResultRank.Bad);
        InitRankFxList(10, BeatResultRank.Cool);
        InitRankFxList(10, BeatResultRank.Good);
        InitRankFxList(10, BeatResultRank.Perfect);

        InitRegulationOpList(20, ESUPEROSU_OPERATOR_TYPE.CLICK);
        InitRegulationOpList(20, ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE);
        InitRegulationOpList(10, ESUPEROSU_OPERATOR_TYPE.LONGPRESS);

        m_result.InitOsuResult();

        for (int i = 0; i < 4; ++i)
        {
            PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
            if (playerBase != null)
            {
                // Each all-combo FSM is parented to the player's fixed pivot, with a height that
                // differs by IsBoy.
                m_AllCombos[i] = ((GameObject)Instantiate(m_AllCombo)).GetComponent<PlayMakerFSM>();
                m_AllCombos[i].transform.parent = playerBase.RolePivot.PivotFixed;
                if (playerBase.RoleAttr.IsBoy)
                {
                    m_AllCombos[i].transform.localPosition = new Vector3(0f, 2.09484f, 0f);
                }
                else
                {
                    m_AllCombos[i].transform.localPosition = new Vector3(0f, 1.98f, 0f);
                }
            }
        }

        if (m_Combo != null && RoomData.IsFairyDance())
        {
            m_Combo.transform.localPosition = m_PosFairyCombo;
        }
    }

    #region Reback Object
    void InitRankFxList(int nNum, BeatResultRank eResultRank)
    {
        int curIdx = (int)eResultRank - 1;
        for (int cur = 0; cur < nNum; ++cur)
        {
            GameObject go = (GameObject)Instantiate(m_Ranks[curIdx].gameObject);
            go.transform.parent = m_OpParent;
            go.transform.localScale = Vector3.one;

            CSuperOsuRankFx rankFx = go.GetComponent<CSuperOsuRankFx>();
            // Each new effect is stopped and passed through ReleaseRanks, so it starts inactive in
            // its list, the same as a returned one.
            rankFx.Stop();

            ReleaseRanks(rankFx);
        }
    }

    void InitRegulationOpList(int nNum, ESUPEROSU_OPERATOR_TYPE eType)
    {
        GameObject go = null;
        int nEtoI = (int)eType;
        List<GameObject> oRegulationOps = m_RegulationOps[nEtoI];
        for (int nInit = 0; nInit < nNum; ++nInit)
        {
            if (eType == ESUPEROSU_OPERATOR_TYPE.CLICK)
            {
                go = (GameObject)Instantiate(m_ClickPrefab);
            }
            else if (eType == ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE)
            {
                go = (GameObject)Instantiate(m_ShortSlidePrefab);
            }
            else
            {
                // Any type other than CLICK or SHORTSLIDE builds a long-press object.
                go = (GameObject)Instantiate(m_LongPressPrefab);
            }

            // The name carries the type value that ReleaseOperator parses to find the list.
            go.name = nEtoI.ToString();
            go.transform.parent = m_OpParent;

            go.SetActive(false);
            oRegulationOps.Add(go);
        }
    }

    /// <summary>
    /// Takes from the front of the rank's list, or instantiates a new effect when the list is
    /// empty; the caller returns it through ReleaseRanks.
    /// </summary>
    CSuperOsuRankFx GetRanks(BeatResultRank eRank)
    {
        CSuperOsuRankFx rank = null;
        // For a Null rank the index is -1, so it gets no effect.
        int curIdx = (int)eRank - 1;
        // Ranks outside m_Ranks return null.
        if (curIdx >= 0 && curIdx < m_Ranks.Length)
        {
            GameObject go = null;
            List<CSuperOsuRankFx> oRankFxs = m_oRanks[curIdx];
            if (oRankFxs.Count > 0)
            {
                rank = oRankFxs[0];
                oRankFxs.RemoveAt(0);
            }
            else
            {
                go = (GameObject)Instantiate(m_Ranks[curIdx].gameObject);
                go.transform.parent = m_OpParent;
                go.transform.localScale = Vector3.one;
                rank = go.GetComponent<CSuperOsuRankFx>();
            }
        }

        if (rank != null)
        {
            rank.gameObject.SetActive(true);
        }

        return rank;
    }
    /// <summary>
    /// Moves the effect to a fixed position, deactivates it and appends it to the list of its own
    /// ResultRank.
    /// </summary>
    void ReleaseRanks(CSuperOsuRankFx oRankFx)
    {
        if ((int)oRankFx.ResultRank - 1 < m_Ranks.Length)
        {
            oRankFx.transform.position = new Vector3(1000f, 1000f, -100f);
            oRankFx.gameObject.SetActive(false);
            int curIdx = (int)oRankFx.ResultRank - 1;
            m_oRanks[curIdx].Add(oRankFx);
        }
    }

    /// <summary>
    /// Works like GetRanks for operators: a type value past the three lists gives null, and new
    /// objects are named and parented like the pre-filled ones.
    /// </summary>
    GameObject GetRegulationOp(ESUPEROSU_OPERATOR_TYPE eType)
    {
        GameObject go = null;
        int nEtoI = (int)eType;
        if (nEtoI < m_RegulationOps.Length)
        {
            List<GameObject> oRegulationOps = m_RegulationOps[nEtoI];
            if (oRegulationOps.Count > 0)
            {
                go = oRegulationOps[0];
                oRegulationOps.RemoveAt(0);
            }
            else
            {
                if (eType == ESUPEROSU_OPERATOR_TYPE.CLICK)
                {
                    go = (GameObject)Instantiate(m_ClickPrefab);
                }
                else if (eType == ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE)
                {
                    go = (GameObject)Instantiate(m_ShortSlidePrefab);
                }
                else if (eType == ESUPEROSU_OPERATOR_TYPE.LONGPRESS)
                {
                    go = (GameObject)Instantiate(m_LongPressPrefab);
                }

                go.name = nEtoI.ToString();
                go.transform.parent = m_OpParent;
            }
        }

        if (go != null)
        {
            go.SetActive(true);
        }
        return go;
    }
    /// <summary>
    /// Only re-adds the object to its list; ReleaseOperator does the deactivation.
    /// </summary>
    void ReleaseRegulationOp(ESUPEROSU_OPERATOR_TYPE eType, GameObject oResult)
    {
        int nEtoI = (int)eType;
        if (nEtoI < m_RegulationOps.Length)
        {
            m_RegulationOps[nEtoI].Add(oResult);
        }
    }

    /// <summary>
    /// Broken slides are not pooled. The object prepared in OnMatchPrepare is handed out once, and
    /// if none was prepared, null is returned and OnOperator skips the operator.
    /// </summary>
    GameObject GetOperator(CSuperOsuOperator coo)
    {
        ESUPEROSU_OPERATOR_TYPE oType = coo.OpType;
        GameObject go = null;
        if (oType == ESUPEROSU_OPERATOR_TYPE.CLICK ||
            oType == ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE ||
            oType == ESUPEROSU_OPERATOR_TYPE.LONGPRESS)
        {
            go = GetRegulationOp(oType);

        }
        else if(oType == ESUPEROSU_OPERATOR_TYPE.BROKENSLIDE)
        {
            CSuperOsuOperatorBrokenSlider spst = coo as CSuperOsuOperatorBrokenSlider;
            if (spst != null)
            {
                go = spst.gameObject;
                // Clearing the reference passes the object to the caller, so a second call for the
                // same operator returns null.
                spst.gameObject = null;
            }
        }

        return go;
    }
    #endregion

    /// <summary>
    /// A Null rank gets no effect from GetRanks, so the coroutine ends at once; otherwise the
    /// effect plays for fx.Duration and then goes back to its list.
    /// </summary>
    IEnumerator PlayRankFx(Transform t, BeatResultRank eRank)
    {
        CSuperOsuRankFx fx = GetRanks(eRank);
        if (fx == null)
        {
            yield break;
        }

        fx.PlayInPostion(t.position);

        yield return new WaitForSeconds(fx.Duration);

        fx.Stop();
        ReleaseRanks(fx);
    }

    #region Event Handling
    void OnOperator(TimeLineElement tle)
    {
        CSuperOsuOperator coo = (CSuperOsuOperator)tle.GetParamByIndex(0);
        if (coo != null)
        {
            GameObject go = GetOperator(coo);
            if (go != null)
            {
                CSuperOsuOpBaseMono baseMono = go.GetComponent<CSuperOsuOpBaseMono>();
                baseMono.Operator = coo;
                baseMono.m_MatchAni = this;				//需要调用ReleaseOperator()来释放当前GameObject
                coo.InitGameObject(go);
                // The last argument is the time left until the element's timeline time, e.g.
                // element at 10.5 and current 9.0 gives 1.5.
                baseMono.ReInitOsuOp(this.m_Match.HasGuide, tle.m_Time - Match.CurrentTime);
            }
        }
    }
    void OnStartCountDown(TimeLineElement tle)
    {
        // The parameter is unboxed as a byte first, because unboxing needs the boxed value's exact
        // type.
        MatchCountDown num = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if(num == MatchCountDown.READY)
        {
            m_ReadyAni.gameObject.SetActive(true);
            m_ReadyAni.Play();
        }
        else if(num == MatchCountDown.Go)
        {
            m_ReadyAni.gameObject.SetActive(false);
            m_GoAni.gameObject.SetActive(true);
            m_GoAni.Play();
            // Focus only follows Go, not READY.
            FocusCamera();
        }
    }
    void OnOsuRoundBegin(TimeLineElement tle)
    {
        FocusCamera();
    }
    void OnOsuRoundBeginCount(TimeLineElement tle)
    {
        int nAccount = (int)tle.GetParamByIndex(1);
        // The timeline parameter is the round the tag closes, so the next round is one more;
        // RoundCount is one past the last round, as the stage info counts on after each tag.
        nAccount += 1;
        if (m_RoundBeginCount != null)
        {
            // E.g. with RoundCount 4, a parameter of 2 gives 3 and 4 == 3 + 1, so "Final Round"
            // (-1) is shown; a parameter of 1 shows Round 2.
            if (this.Match.OsuStageInfo.RoundCount == nAccount + 1)
            {
                m_RoundBeginCount.ReBeginRoundCount(-1, false);
            }
            else
            {
                m_RoundBeginCount.ReBeginRoundCount(nAccount, false);
            }
        }
    }
    void OnShowTimeBegin(TimeLineElement tle)
    {
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }

        if (CSceneBehaviour.Current != null)
        {
            // SendMessage is used here, so the scene needs a method named OnBeginShowTime, and
            // likewise OnEndShowTime below.
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }
    }
    void OnShowTimeEnd(TimeLineElement tle)
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }
    }
    void OnStartDance(TimeLineElement tle)
    {
        // Forwards the event to every occupied seat 0 to 3; DontRequireReceiver lets players
        // without a handler ignore it. The animation handlers below also pass the element on.
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase psp = RoomData.GetRoomPlayerByPos(i);
            if (psp != null)
            {
                psp.gameObject.SendMessage("OnStartDance", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnPrepareDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase psp = RoomData.GetRoomPlayerByPos(i);
            if (psp != null)
            {
                psp.gameObject.SendMessage("OnPrepareDance", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase psp = RoomData.GetRoomPlayerByPos(i);
            if (psp != null)
            {
                psp.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase psp = RoomData.GetRoomPlayerByPos(i);
            if (psp != null)
            {
                psp.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase psp = RoomData.GetRoomPlayerByPos(i);
            if (psp != null)
            {
                psp.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    void OnMatchEnd(TimeLineElement tle)
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraNoFocus();
        }
    }
    /// <summary>
    /// For dancers, a broken-slide object is built ahead of time for each such operator. It is
    /// named "4" so that ReleaseOperator routes it to no list, and sized with the UI root's pixel
    /// size adjustment.
    /// </summary>
    void OnMatchPrepare(bool isDancer) //多端统一动作类表现预解析
    {
        //普通歌舞，舞者玩家表现专属prepare
        m_bIsDancer = isDancer;
        if (isDancer)
        {
            foreach (CSuperOsuOperator coo in m_Match.OsuStageInfo.OperatorList)
            {
                if (coo.OpType == ESUPEROSU_OPERATOR_TYPE.BROKENSLIDE)
                {
                    CSuperOsuOperatorBrokenSlider spst = coo as CSuperOsuOperatorBrokenSlider;
                    if (spst != null)
                    {
                        GameObject go = (GameObject)Instantiate(m_BrokenSlidePrefab);
                        go.transform.parent = m_OpParent;
                        go.name = 4.ToString();
                        spst.PrepareGameObject(go, m_UIRoot.pixelSizeAdjustment);
                    }
                }
            }
        }
    }

    void FocusCamera()
    {
        // Only dancers get camera focus, and only on the main player.
        if (m_bIsDancer && CSceneBehaviour.Current != null)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                CSceneBehaviour.Current.CameraInFocus(mainPlayer.transform);
            }
            else
            {
                Debug.LogError("CSuperOsuAnimation FocusCamera, PlayerBase can not be null.");
            }
        }
    }
    #endregion

    /// <summary>
    /// The all-combo FSMs are parented to players rather than to this object, so they are destroyed
    /// here explicitly.
    /// </summary>
    void OnDestroy()
    {
        //clear PlayMake
        for (int i = 0; i < 4; ++i)
        {
            if (m_AllCombos[i] != null)
            {
                Destroy(m_AllCombos[i].gameObject);
            }
        }
    }
}
