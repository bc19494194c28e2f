/*
 * Runs the on-screen side of a rhythm match: timeline handlers spawn note operators, show the
 * ready, go and round banners and show time, and pass dance animation messages to up to four room
 * players. When an operator finishes, OnOperatorEnd records its rank in a COsuResult, reports beat
 * and round marks to the match, updates the combo counter and plays a rank effect. Rank effects
 * and operator objects are reused from per-rank and per-type lists, and each is returned through
 * ReleaseRanks or ReleaseOperator. Awake reads the room players, so they must already exist when
 * this component wakes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;


public class COsuAnimation : MonoBehaviour {
    [SerializeField]
    GameObject m_Click;

    [SerializeField]
    GameObject m_ShortSlide;

    [SerializeField]
    GameObject m_PressOn;

    [SerializeField]
    GameObject m_Slide;

    [SerializeField]
    COsuRankFx[] m_Ranks;

    [SerializeField]
    Transform m_OpParent;

    [SerializeField]
    COsuBeginCount m_RoundBeginCount;

    [SerializeField]
    CShowTimeFx m_ShowTimeFx;

    [SerializeField]
    Animation m_ReadyAni;

    [SerializeField]
    Animation m_GoAni;

    [SerializeField]
    COsuCombo m_Combo;

    [SerializeField]
    GameObject m_AllCombo;

    /// <summary>
    /// Free rank effects, one list per entry of m_Ranks, indexed by rank value minus one.
    /// </summary>
    List<COsuRankFx>[] m_oRanks;

    /// <summary>
    /// Free operator objects, indexed by the operator type's integer value; three slots.
    /// </summary>
    List<GameObject>[] m_RegulationOps = new List<GameObject>[3];

    /// <summary>
    /// Set in OnMatchPrepare; only a dancer's view moves the camera in FocusCamera.
    /// </summary>
    bool m_bIsDancer;

    /// <summary>
    /// All-combo effects, one per room position 0 to 3; a slot stays null when that position has no
    /// player.
    /// </summary>
    PlayMakerFSM[] m_AllCombos = new PlayMakerFSM[4];

    [SerializeField]
    COsuMatch m_Match;
    public COsuMatch Match
    {
        get {
            return m_Match;
        }
    }

    // 表演者在仙女舞蹈的组合配置
    [SerializeField]
    Vector3 m_PosFairyCombo = Vector3.one;

    /// <summary>
    /// Running score state; its latest beat, combo and round values are read right after each
    /// AddRank.
    /// </summary>
    COsuResult m_result = new COsuResult();

    void Awake()
    {
        m_oRanks = new List<COsuRankFx>[m_Ranks.Length];

        int i = 0;
        for (i = 0; i < m_Ranks.Length; i ++ )
        {
            m_oRanks[i] = new List<COsuRankFx>();
        }

        for (i = 0; i < m_RegulationOps.Length; i++)
        {
            m_RegulationOps[i] = new List<GameObject>();
        }

        // InitRankFxList indexes m_Ranks by rank value minus one, so m_Ranks must hold a prefab
        // for each of these five ranks at that index.
        InitRankFxList(10, BeatResultRank.Miss);
        InitRankFxList(10, BeatResultRank.Bad);
        InitRankFxList(10, BeatResultRank.Cool);
        InitRankFxList(10, BeatResultRank.Good);
        InitRankFxList(10, BeatResultRank.Perfect);

        // Only the click and short-slide lists are filled ahead; press-on objects are created on
        // first request in GetRegulationOp.
        InitRegulationOpList(15, EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK);
        InitRegulationOpList(15, EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE);

        m_result.InitOsuResult();

        for (i = 0; i < 4; ++i)
        {
            PlayerBase oPlayer = RoomData.GetRoomPlayerByPos(i);

            if (null != oPlayer)
            {
                Transform posRoot =oPlayer.RolePivot.PivotFixed;

                // The effect is parented under the player's fixed pivot rather than under this
                // object, which is why OnDestroy destroys these objects itself.
                m_AllCombos[i] = ((GameObject)Instantiate(m_AllCombo)).GetComponent<PlayMakerFSM>();
                m_AllCombos[i].transform.parent = posRoot;
                if (oPlayer.RoleAttr.IsBoy)
                {
                    m_AllCombos[i].transform.localPosition = new Vector3(0, 2.09484f, 0);
                }
                else
                {
                    m_AllCombos[i].transform.localPosition = new Vector3(0, 1.98f, 0);
                }
            }
        }

        //仙女舞蹈下的combo特殊坐标处理
        if (null != m_Combo && RoomData.IsFairyDance())
        {
            m_Combo.transform.localPosition = m_PosFairyCombo;
        }
    }

    void InitRankFxList(int nNum, BeatResultRank eResultRank)
    {
        int nIndex = (int)eResultRank - 1;
        

        for (int i = 0; i < nNum; ++i)
        {
            // Each copy goes through Stop and ReleaseRanks, so it starts inactive and parked in
            // its list like a used effect.
            GameObject lpObj = (GameObject)Instantiate(m_Ranks[nIndex].gameObject);
            lpObj.transform.parent = m_OpParent;
            lpObj.transform.localScale = Vector3.one;


            COsuRankFx lpRank = lpObj.GetComponent<COsuRankFx>();
            lpRank.Stop();
            ReleaseRanks(lpRank);
        }
    }

    void InitRegulationOpList(int nNum, EOSU_OPERATOR_TYPE eType)
    {
        GameObject lpObj = null;
        int nIndex = (int)eType;
        List<GameObject> lpList = m_RegulationOps[nIndex];

        for (int i = 0; i < nNum; ++i)
        {
			if ((byte)eType == (byte)EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK)
			{
				lpObj = (GameObject)Instantiate(m_Click);
			}
			else if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE)
			{
				lpObj = (GameObject)Instantiate(m_ShortSlide);
			}
			else
			{
				lpObj = (GameObject)Instantiate(m_PressOn);
			}
			lpObj.name = nIndex.ToString();


            lpObj.transform.parent = m_OpParent;
            lpObj.SetActive(false);

            lpList.Add(lpObj);
        }
    }

    COsuRankFx GetRanks(BeatResultRank eRank)
    {
        COsuRankFx lpFind = null;
        GameObject lpObj = null;
        int nIndex = (int)eRank - 1;

        // A rank past the end of m_Ranks leaves lpFind null, and that null is returned to the
        // caller.
        if (nIndex < m_Ranks.Length)
        {
            List<COsuRankFx> lpRankObjs = m_oRanks[nIndex];

            if (lpRankObjs.Count > 0)
            {
                lpFind = lpRankObjs[0];
                lpRankObjs.RemoveAt(0);
            }
            else
            {
                lpObj = (GameObject)Instantiate(m_Ranks[nIndex].gameObject);
                lpObj.transform.parent = m_OpParent;
                lpObj.transform.localScale = Vector3.one;
                lpFind = lpObj.GetComponent<COsuRankFx>();
            }
        }

        if (lpFind != null)
            lpFind.gameObject.SetActive(true);

        return lpFind;
    }

    void ReleaseRanks(COsuRankFx oRankFx)
    {
        // The effect's own ResultRank picks the list, so a prefab must report the rank it is
        // stored under.
        int nIndex = (int)oRankFx.ResultRank - 1;

        if (nIndex < m_Ranks.Length)
        {
            // Parks the inactive effect far from the play area before it is reused.
            oRankFx.transform.position = new Vector3(1000, 1000, -100);
            oRankFx.gameObject.SetActive(false);

            m_oRanks[nIndex].Add(oRankFx);
        }

    }

	GameObject GetRegulationOp(EOSU_OPERATOR_TYPE eType)
	{
		GameObject lpFind = null;
		int nIndex = (int)eType;

		if ( nIndex < m_RegulationOps.Length )
		{
			List<GameObject> lpList = m_RegulationOps[nIndex];

			if ( lpList.Count > 0 )
			{
				lpFind = lpList[0];
				lpList.RemoveAt(0);
			}
			else
			{
				if ((byte)eType == (byte)EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK)
				{
					lpFind = (GameObject)Instantiate(m_Click);
				}
				else if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE)
				{
					lpFind = (GameObject)Instantiate(m_ShortSlide);
				}
				else
				{
					lpFind = (GameObject)Instantiate(m_PressOn);
				}
				// The name stores the type's integer value so that ReleaseOperator can parse it
				// back and choose the list.
				lpFind.name = nIndex.ToString();
				lpFind.transform.parent = m_OpParent;
			}
		}

        if (null != lpFind)
            lpFind.SetActive(true);
			

		return lpFind;
	}

	void ReleaseRegulationOp(EOSU_OPERATOR_TYPE eType, GameObject oResult)
	{
		int nIndex = (int)eType;

		if ( nIndex < m_Ranks.Length )
		{
			m_RegulationOps[nIndex].Add(oResult);
		}
	}

	GameObject GetOperator(COsuOperator coo)
	{
		EOSU_OPERATOR_TYPE eOpType = coo.OpType;
		GameObject lpObj = null;

		switch (eOpType)
		{
			case EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK:
			case EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE:
			case EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON:
				{
					lpObj = GetRegulationOp(eOpType);
				}
				break;
			case EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE:
				{
					// A slide's object was made in OnMatchPrepare; the operator's reference is
					// cleared after it is taken.
					COsuOperatorSlide lpSlide = coo as COsuOperatorSlide;

					if ( lpSlide != null )
					{
						lpObj = lpSlide.gameObject;
						lpSlide.gameObject = null;
					}
				}
				break;
			default:
				break;
		}

		return lpObj;
	}

	public void ReleaseOperator(GameObject go)
	{
		int nStyle = 0;
		// TryParse leaves nStyle at 0 when the name does not parse, so such an object goes to the
		// click list.
		int.TryParse(go.name, out nStyle);

		Vector3 p = go.transform.position;
		p.z = -0.5f;
		go.transform.position = p;

        
		switch (nStyle)
		{
			case 0:
				{
                    ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK, go);
				}
				break;
			case 1:
				{
                    ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE, go);
				}
                break;
            case 2:
                {
                    ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON, go);
                }
                break;
			case 3:
				{
					// Case 3 only deactivates the object and does not add it to any list.
					go.SetActive(false);
				}
				break;
			default:
				break;
		}
	}

    public void OnOperatorEnd(GameObject go, COsuOperator coo, BeatResultRank eRank)
    {
        // The rank is added before the marks are read, so the beat mark and combo count passed on
        // already include this operator.
        m_result.AddRank(eRank);
        m_Match.HandleBeatMark(coo.Round, m_result.LatestBeatMark.Value, m_result.ComboCount.Value);

        // A rank equal to the enum's zero value changes no combo and plays no effect, though it is
        // still recorded above.
        if (eRank != default(BeatResultRank))
        {
            if(eRank == PrideLor.Client.Common.BeatResultRank.Miss || eRank == PrideLor.Client.Common.BeatResultRank.Bad)      //按错时清零ComboCount
            {
                m_Combo.ComboCount = 0;
            }
            else
            {
                m_Combo.ComboCount = m_Combo.ComboCount + 1;
            }
      
            
        }
        if (eRank != default(BeatResultRank))
            StartCoroutine(PlayRankFx(go.transform, eRank));

        // The key ball closes its round, which triggers round scoring.
        if (coo.IsKeyBall)
        {
            OnOsuRoundEnd(coo.Round);
        }

    }

    System.Collections.IEnumerator PlayRankFx(Transform t, BeatResultRank eRank)
	{
		COsuRankFx fx = GetRanks(eRank);

        // Plays at the operator's position, waits the effect's Duration, then stops it and returns
        // it to its list.
        fx.PlayInPostion(t.position);
		yield return new WaitForSeconds(fx.Duration);

		fx.Stop();
		ReleaseRanks(fx);
	}

	void OnOperator(TimeLineElement tle)
	{
		// Parameter 0 of the timeline element carries the operator to show.
		COsuOperator coo = (COsuOperator)tle.GetParamByIndex(0);

		if ( coo != null )
		{
			GameObject lpObj = GetOperator(coo);

			if ( lpObj != null )
			{
				COsuOpBaseMono lpOp = lpObj.GetComponent<COsuOpBaseMono>();
				lpOp.Operator = coo;
				lpOp.m_MatchAni = this;

				coo.InitGameObject(lpObj);
				// The second argument is the time left until the beat; for example, an element at
				// 12.5 with the match at 11.0 gives 1.5.
				lpOp.ReInitOsuOp(m_Match.HasGuide, tle.m_Time - Match.CurrentTime);
			}
		}
	}

	void OnStartCountDown(TimeLineElement tle)
	{
		MatchCountDown eCountDown = (MatchCountDown)tle.GetParamByIndex(0);
		
		switch (eCountDown)
		{
			case MatchCountDown.Ready:
				{
					m_ReadyAni.gameObject.SetActive(true);
					m_ReadyAni.Play();
				}
				break;
			case MatchCountDown.Go:
				{
					m_ReadyAni.gameObject.SetActive(false);
					m_GoAni.gameObject.SetActive(true);
					m_GoAni.Play();
					FocusCamera();
				}
				break;
			default:
				break;
		}
	}

    public void PlayAllCombo(int nPos)
    {
        if (nPos >= 0 && nPos < m_AllCombos.Length)
        {
            m_AllCombos[nPos].SendEvent("PlayAllCombo");
        }
    }

	void OnOsuRoundEnd(int roundIndex)
	{
		if ( CSceneBehaviour.Current != null )
			CSceneBehaviour.Current.CameraNoFocus();

		// All-combo needs every operator of the round in the combo and at least one: 8 of 8
		// counts, 7 of 8 resets AllComboCombo to 0, and 0 of 0 also resets it.
		bool bAllCombo = m_result.LatestRoundComboCount.Value == m_result.LatestRoundOperatorCount.Value && m_result.LatestRoundComboCount.Value != 0;

		if (bAllCombo)
		{
			m_result.AllComboCombo.Value += 1;
		}
		else
		{
			m_result.AllComboCombo.Value = 0;
		}

		// The third argument is 1 for an all-combo round and 2 otherwise.
		m_Match.HandleRoundMark(roundIndex, m_result.LatestRoundMark.Value, bAllCombo ? 1 : 2, m_result.LatestRoundRank);

        if (bAllCombo)
        {
            PlayAllCombo(RoomData.Me.RolePos);
        }

		// Must come last, because the latest round values above are read before the new round
		// clears them.
		m_result.StartNewRound();
	}

	void OnOsuRoundBegin(TimeLineElement tle)
	{
		FocusCamera();
	}

	void OnOsuRoundBeginCount(TimeLineElement tle)
	{
		int nRound = (int)tle.GetParamByIndex(1);
		// The timeline parameter is the round the tag closes, so the next round is one more;
		// RoundCount is one past the last round, as the stage info counts on after each tag.
		++nRound;

		if ( m_RoundBeginCount != null )
		{
            // Example: with RoundCount 4 (three rounds), round 2's tag gives nRound 3, and
            // 4 == 3 + 1 shows the final-round banner instead of "Round 3".
            if (Match.OsuStageInfo.RoundCount == nRound + 1)
            {
                m_RoundBeginCount.ReBeginRoundCount(-1, false);
            }
            else
            {
                m_RoundBeginCount.ReBeginRoundCount(nRound, false);
            }
		}
	}

	void FocusCamera()
	{
		if ( m_bIsDancer && CSceneBehaviour.Current != null )
		{
			// Focuses on the main player, since m_bIsDancer means the local player is dancing.
			PlayerBase lpDancer = CommonLogicData.MainPlayer;

            if (null != lpDancer)
            {
                CSceneBehaviour.Current.CameraInFocus(lpDancer.transform);
            }
            else
            {
                Debug.LogError("COsuAnimation FocusCamera,PlayerBase can not be null.");
            }

		}
	}

	void OnShowTimeBegin(TimeLineElement tle)
	{
		if ( m_ShowTimeFx != null )
		{
			m_ShowTimeFx.Play();
		}

		if ( CSceneBehaviour.Current != null )
		{
			CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
		}
	}

	void OnShowTimeEnd(TimeLineElement tle)
	{
		if ( CSceneBehaviour.Current != null )
		{
			CSceneBehaviour.Current.SendMessage("OnEndShowTime");
		}
	}

	void OnStartDance(TimeLineElement tle)
	{
        for (int nIndex = 0; nIndex < 4; nIndex++)
        {
            PlayerBase oDancer = RoomData.GetRoomPlayerByPos(nIndex);

            if (oDancer != null)
            {
                // DontRequireReceiver keeps a player with no such handler from raising an error;
                // the same holds for the handlers below.
                oDancer.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
	}

	void OnPrepareDance(TimeLineElement tle)
	{
        for (int nIndex = 0; nIndex < 4; nIndex++)
        {
            PlayerBase oDancer = RoomData.GetRoomPlayerByPos(nIndex);

            if (oDancer != null)
            {
                oDancer.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
	}

	void OnPlayAnimation(TimeLineElement tle)
	{
        for (int nIndex= 0; nIndex< 4; nIndex++)
        {
            PlayerBase oDancer = RoomData.GetRoomPlayerByPos(nIndex);

            if (oDancer != null)
                oDancer.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
	}

	void OnBlendAnimation(TimeLineElement tle)
	{
        for (int nIndex = 0; nIndex < 4; nIndex++)
        {
            PlayerBase oDancer = RoomData.GetRoomPlayerByPos(nIndex);

            if (oDancer != null)
                oDancer.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
	}

	void OnRemoveAnimation(TimeLineElement tle)
	{
        for (int nIndex = 0; nIndex < 4; nIndex++)
        {
            PlayerBase oDancer = RoomData.GetRoomPlayerByPos(nIndex);

            if (oDancer != null)
                oDancer.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
	}

	void OnMatchEnd(TimeLineElement tle)
	{
		if ( CSceneBehaviour.Current != null )
		{
			CSceneBehaviour.Current.CameraNoFocus();
		}
	}

	void OnMatchPrepare(bool isDancer)
	{
		m_bIsDancer = isDancer;

		if ( isDancer )
		{
			// Dancers get one slide object per slide operator before the match starts, because
			// GetOperator takes slides from their operators rather than from a list.
			foreach (COsuOperator opcode in m_Match.OsuStageInfo.OperatorList)
			{
				EOSU_OPERATOR_TYPE type = opcode.OpType;

				if ( type == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE)
				{
					COsuOperatorSlide slide = opcode as COsuOperatorSlide;

					if ( slide != null )
					{
						GameObject go = (GameObject)Instantiate(m_Slide);
						go.transform.parent = m_OpParent;
						// Named with the slide type's integer value so ReleaseOperator can route
						// it by name.
						go.name = ((int)EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE).ToString();
						slide.PrepareGameObject(go);
					}
				}
			}
		}
	}

    void OnDestroy()
    {
        // These objects live under player pivots, so destroying this component's object would
        // leave them behind.
        for (int nIndex = 0; nIndex < 4; nIndex++ )
        {
            if (m_AllCombos[nIndex] != null)
                Destroy(m_AllCombos[nIndex].gameObject);
        }
    }
}
