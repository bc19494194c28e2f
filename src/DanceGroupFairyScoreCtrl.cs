/*
 * Drives the result window of a fairy dance-group round. It waits for the random card reward,
 * plays a shuffle and then a random draw animation, reveals the reward, and then shows the group's
 * score and VIP-buff rankings before leaving the room. Progress is a small state machine in
 * m_CurState, advanced by one-second ticks in Update against m_CountDown, with OnFinishShuffle,
 * OnFinishChoose, ShowIcon and ShowResult switching phases. The static DanceGroupFairyData
 * supplies the card reward, the join reward and the guide step. OnQuit clears the result data
 * before switching scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Room;

public class DanceGroupFairyScoreCtrl : UIWnd
{
	#region Define

    /// <summary>
    /// Phases ticked by Update. None stops the timer completely, and ShowingCard has no action of
    /// its own when the countdown reaches zero.
    /// </summary>
    private enum FairyScoreState
    {
        None = 0,
        WaitingDrawCard,
        ShowingCard,
        ShowingReward,
        ShowingScore,
    }

    #endregion

    #region SerializeField

    [SerializeField]
    private UISlider m_SliderScore;

    [SerializeField]
    private UILabel m_LblProgress;

    [SerializeField]
    private UILabel m_LblMyScore;

    [SerializeField]
    private UISprite m_SprMyGrade;

    [SerializeField]
    private UILabel m_LblAllScore;

    [SerializeField]
    private UILabel m_LblCalcScore;

    [SerializeField]
    private UILabel m_LblAllBuff;

    [SerializeField]
    private UILabel m_LblCountDown;

    [SerializeField]
    private UILabel m_LblDrawTips;

    [SerializeField]
    private UILabel m_LblStorageFrom;

    [SerializeField]
    private UILabel m_LblStorageTo;

    [SerializeField]
    private DanceGroupFairyScoreItem[] m_ScoreItems;

    [SerializeField]
    private DanceGroupFairyScoreItem[] m_VipBuffItems;

    [SerializeField]
    private GameObject m_GoScore;

    [SerializeField]
    private GameObject m_GoBack;

    [SerializeField]
    private DanceGroupFairyGuide m_FairyGuide;

    [SerializeField]
    private TweenFilledSprite m_ArrowTween;

    [SerializeField]
    private Camera m_AniCamera;

    [SerializeField]
    private GlobUI_GoodsItem m_ShowItem;

    [SerializeField]
    private PlayMakerFSM m_AniFSM;

    [SerializeField]
    private string m_StrShuffle;

    [SerializeField]
    private string[] m_StrDrawCards;

    #endregion

    #region Inspector

    /// <summary>
    /// Seconds counted down in the WaitingDrawCard phase before a card is drawn automatically.
    /// </summary>
    [SerializeField]
    private byte m_WaitDraw = 15;

    /// <summary>
    /// Seconds the revealed reward stays on screen before ShowResult runs.
    /// </summary>
    [SerializeField]
    private byte m_WaitShow = 3;

    /// <summary>
    /// Seconds the score panel stays on screen before OnQuit leaves the room.
    /// </summary>
    [SerializeField]
    private byte m_WaitQuit = 15;

    #endregion

    #region Attribute

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_dancegroup_fairy_score;
        }
    }

    #endregion

    #region Data

    /// <summary>
    /// Whole seconds left in the current phase. It keeps decreasing below zero after the phase
    /// action has fired.
    /// </summary>
    private float m_CountDown;
    /// <summary>
    /// Accumulates frame time. Update subtracts one second per tick, so the fraction left over
    /// carries into the next tick.
    /// </summary>
    private float m_LastTime;
    private FairyScoreState m_CurState;
    /// <summary>
    /// Result passed in through WndData.ExData. ShowResult draws nothing while it is null.
    /// </summary>
    private FairyDanceResult m_DanceResult;

    #endregion

    #region UnityFunc

    protected override void OnEnable()
    {
	    base.OnEnable();
        // Paired with the removal in OnDisable, so the handler is registered only while the window
        // is enabled.
        Messenger<bool>.AddListener("ShowRewardViewInRanking", OnRewardClose);
    }

    protected override void OnDisable()
    {
	    base.OnDisable();
        Messenger<bool>.RemoveListener("ShowRewardViewInRanking", OnRewardClose);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The result data is required. Without it an error is logged and no animation starts.
        if(wndData != null && wndData.ExData != null)
        {
            m_LblDrawTips.gameObject.SetActive(false);
            m_DanceResult = (FairyDanceResult)wndData.ExData;
            StartCoroutine(Init());
        }
        else
        {
            UnityEngine.Debug.LogError("DanceGroupFairyScoreCtrl.OnShowWnd wndData.ExData can not be null");
        }
    }

    public override void OnHideWnd()
    {
	    base.OnHideWnd();
        // Cleared so that the next Init waits for a newly set reward instead of reusing this
        // round's.
        DanceGroupFairyData.m_RandomReward = null;
    }

    private void Update()
    {
        if(m_CurState != FairyScoreState.None)
        {
            // Example: with m_WaitDraw at 15 the tips show 15 down to 1 over fifteen ticks. On the
            // sixteenth tick the countdown is 0 and a card is drawn.
            m_LastTime += Time.deltaTime;
            if(m_LastTime > 1.0f)
            {
				if(m_CountDown > 0)
				{
				    // The first argument slot is passed as null, and the second carries the
				    // seconds left.
				    string[] strParam = new string[]{null, m_CountDown.ToString()};
                    if(m_CurState == FairyScoreState.WaitingDrawCard)
                    {
                        m_LblDrawTips.text = SystemTips.GetTipsContent("FairyScore_CountDownDraw", strParam);
                    }
                    else if(m_CurState == FairyScoreState.ShowingReward)
                    {
                        m_LblDrawTips.text = SystemTips.GetTipsContent("FairyScore_CountDownShow", strParam);
                    }
                    else
                    {
                        // ShowingScore, and any other phase still counting, writes to the separate
                        // close-countdown label instead of the draw tips.
                        m_LblCountDown.text = SystemTips.GetTipsContent("FairyScore_CountDownClose", strParam);
                    }
                }
				else
				{
				    m_LblDrawTips.text = null;
				    if(m_CurState == FairyScoreState.ShowingScore)
				    {
                        // Reset to None first, so Update stops ticking and this branch calls
                        // OnQuit only once.
                        m_CurState = FairyScoreState.None;
                        OnQuit();
                    }
                    else
                    {
					    m_LblDrawTips.gameObject.SetActive(false);
					    if(m_CurState == FairyScoreState.WaitingDrawCard)
					    {
						    if(m_StrDrawCards != null && m_StrDrawCards.Length > 0)
						    {
					            // When the tutorial sits at the shuffle step, the guide is moved
					            // on at the moment the card is drawn.
					            if(DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.Shuffle)
					            {
					                m_FairyGuide.OnGuideContinue();
					            }
							    // Picks one configured draw event. The int overload of Range
							    // excludes the upper bound, so the index runs from 0 to Length-1.
							    int nIndex = UnityEngine.Random.Range(0, m_StrDrawCards.Length);
							    m_AniFSM.SendEvent(m_StrDrawCards[nIndex]);
						    }
						    else
						    {
							    Debug.LogError("DanceGroupFairyScoreCtrl.Update m_StrDrawCards can not be empty");
						    }
						}
					    else if(m_CurState == FairyScoreState.ShowingReward)
					    {
						    ShowResult();
					    }
					}
                }
                // Subtracts one second instead of resetting to zero, which keeps the leftover
                // time.
                m_LastTime = m_LastTime - 1.0f;
                m_CountDown--;
            }
        }
    }

    #endregion

    #region UI_Update

    /// <summary>
    /// Coroutine started by OnShowWnd. It polls once per frame until
    /// DanceGroupFairyData.m_RandomReward is set, then loads that reward into m_ShowItem. Money
    /// wins over bind money, and bind money wins over the first reward item, so only one reward is
    /// displayed and later list entries are ignored. It ends by starting the shuffle animation.
    /// </summary>
    private IEnumerator Init()
    {
        m_LblDrawTips.gameObject.SetActive(true);
        m_ShowItem.gameObject.SetActive(false);
        ShowScore(false);
        while(DanceGroupFairyData.m_RandomReward == null)
        {
            yield return null;
        }
        RewardItemAndMoney reward = DanceGroupFairyData.m_RandomReward;
        if(reward != null)
        {
            if(reward.m_nMoney > 0)
            {
                m_ShowItem.InitMoney(reward.m_nMoney);
            }
            else if(reward.m_nBindMoney > 0)
            {
                m_ShowItem.InitMbindcoin(reward.m_nBindMoney);
            }
            else if(reward.m_ListRewardItems != null && reward.m_ListRewardItems.Count > 0)
            {
                RewardItemElem elem = reward.m_ListRewardItems[0];
                if(elem != null)
                {
                    m_ShowItem.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
                }
                else
                {
                    UnityEngine.Debug.LogError("DanceGroupFairyScoreCtrl.Init elem can not be null");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("DanceGroupFairyScoreCtrl.Init DanceGroupFairyData.m_RandomReward has not any rewards");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("DanceGroupFairyScoreCtrl.Init DanceGroupFairyData.m_RandomReward can not be null");
        }
        // Hidden again so the reward stays out of sight until ShowIcon fades it in.
        m_ShowItem.gameObject.SetActive(false);
        m_AniFSM.SendEvent(m_StrShuffle);
        ReadyShow = true;
    }

    /// <summary>
    /// Only the close signal (false) shows the guide again and restarts the arrow tween. This is
    /// what follows the reward window opened in ShowResult.
    /// </summary>
    private void OnRewardClose(bool isShow)
    {
        if(!isShow)
        {
            m_FairyGuide.ShowGuide();
            ShowArrowTween();
        }
    }

    private void ShowScore(bool isShow)
    {
        m_GoScore.gameObject.SetActive(isShow);
        m_GoBack.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Reveals the drawn reward: the icon fades to full alpha over half a second after a one-second
    /// delay. The ShowingReward phase then counts down m_WaitShow seconds, ending in ShowResult.
    /// </summary>
    private void ShowIcon()
    {
        m_ShowItem.gameObject.SetActive(true);
        TweenAlpha tween = TweenAlpha.Begin(m_ShowItem.m_IconSprite.gameObject, 0.5f, 1.0f);
        tween.delay = 1.0f;
        m_LblDrawTips.gameObject.SetActive(true);
	    m_CurState = FairyScoreState.ShowingReward;
	    m_CountDown = m_WaitShow;
    }

    /// <summary>
    /// Switches to ShowingScore with the quit countdown, then fills the score panel from
    /// m_DanceResult.
    /// </summary>
    private void ShowResult()
    {
        if(m_DanceResult != null)
        {
		    m_CurState = FairyScoreState.ShowingScore;
		    m_CountDown = m_WaitQuit;
            // Finishing the reveal completes the shuffle tutorial step. OnQuit later moves past
            // the CheckScore step.
            if(DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.Shuffle)
            {
                DanceGroupFairyData.GoToNextGuide();
            }
            m_AniCamera.gameObject.SetActive(false);
			ShowScore(true);

	        // With a join reward, the reward window opens first and the guide waits for
	        // OnRewardClose. Without one, the guide is shown at once.
	        RewardWndParam reward = DanceGroupFairyData.m_JoinReward;
	        if(reward != null)
	        {
		        UIMgr.ShowUISync(UIFlag.ui_reward, reward);
	        }
	        else
	        {
		        m_FairyGuide.ShowGuide();
	        }

            int nMyScore = 0;
            int nSumScore = 0;
            string strRate = null;
            float fRate = 0.0f;
            int nSumVipBuff = 0;
            int nCurExp = m_DanceResult.m_nLevelCurScore;
            int nMaxExp = m_DanceResult.m_nLevelMaxScore;
            RoomDanceGrade grade = RoomDanceGrade.None;
            // Example: 300 of 1200 gives fRate 0.25 and strRate "25.00". With a maximum of zero or
            // less, the slider stays at 0 and the rate text is null.
            if(nMaxExp > 0)
            {
                fRate = 1.0f * nCurExp / nMaxExp;
                strRate = (100 * fRate).ToString("F2");
            }
            List<FairyScoreParam> playerList = m_DanceResult.m_ScoreList;

		    m_SliderScore.sliderValue = fRate;
		    m_LblProgress.text = SystemTips.GetTipsContent("FairyScore_Progress", string.Empty, nCurExp.ToString(), nMaxExp.ToString(), strRate);

            // Sorted in place by descending score, with null entries last. Only the first
            // m_ScoreItems.Length players are shown and added to nSumScore.
            playerList.Sort(SortByScore);
            FairyScoreParam info = null;
            for(int i = 0; i < m_ScoreItems.Length; i++)
            {
                if(i < playerList.Count)
                {
                    info = playerList[i];
                    if(info != null)
                    {
                        m_ScoreItems[i].ShowScore(info);
                        m_ScoreItems[i].gameObject.SetActive(true);
                        nSumScore += info.m_nScore;
                    }
                }
                else
                {
                    m_ScoreItems[i].gameObject.SetActive(false);
                }
            }
            // Re-sorts the same list by descending VIP buff, so nSumVipBuff also covers only the
            // players that fit in m_VipBuffItems.
            playerList.Sort(SortByVipBuff);
            for(int i = 0; i < m_VipBuffItems.Length; i++)
            {
                if(i < playerList.Count)
                {
                    info = playerList[i];
                    if(info != null)
                    {
                        m_VipBuffItems[i].ShowScore(info);
                        m_VipBuffItems[i].gameObject.SetActive(true);
                        nSumVipBuff += info.m_nVipBuff;
                    }
                }
                else
                {
                    m_VipBuffItems[i].gameObject.SetActive(false);
                }
            }
            // The buff sum is applied as a percentage bonus with integer division. A score sum of
            // 1000 and a buff sum of 15 give 1000*15/100 + 1000 = 1150.
            int nCalcScore = nSumScore * nSumVipBuff / 100 + nSumScore;
            m_LblAllScore.text = SystemTips.GetTipsContent("FairyScore_AllScore", string.Empty, nSumScore.ToString());
            m_LblAllBuff.text = SystemTips.GetTipsContent("FairyScore_AllBuff", string.Empty, nSumVipBuff.ToString());
            m_LblCalcScore.text = nCalcScore.ToString();


            // The lookup is by role id, so the order left by the buff sort does not matter. If the
            // main player is missing, grade None and score 0 are shown.
            info = GetMyScore(playerList);
            if(info != null)
            {
                grade = (RoomDanceGrade)info.m_nGrade;
                nMyScore = info.m_nScore;
            }
            else
            {
                Debug.LogError("DanceGroupFairyScoreCtrl.ShowResult. param can not be null");
            }
            m_SprMyGrade.spriteName = CommonFunc.GetGradeSpriteName(grade);
            m_LblMyScore.text = nMyScore.ToString();

            m_LblStorageFrom.text = m_DanceResult.m_nStorageFrom.ToString();
            m_LblStorageTo.text = m_DanceResult.m_nStorageTo.ToString();
            ShowArrowTween();
        }
    }

    /// <summary>
    /// Starts the draw phase: it shows the guide and tips and counts down m_WaitDraw seconds before
    /// a card is drawn automatically.
    /// </summary>
    private void OnFinishShuffle()
    {
        m_FairyGuide.ShowGuide();
        m_LblDrawTips.gameObject.SetActive(true);
	    m_CurState = FairyScoreState.WaitingDrawCard;
        m_CountDown = m_WaitDraw;
    }

    /// <summary>
    /// Leaves the draw phase, so the zero branch of Update no longer draws another card on later
    /// ticks.
    /// </summary>
    private void OnFinishChoose()
    {
	    m_CurState = FairyScoreState.ShowingCard;
    }

    #endregion

    #region GameLogic

    /// <summary>
    /// Linear scan returning the entry whose role id equals the main player's, or null. The else
    /// branch clears param, so a non-matching last entry is not returned.
    /// </summary>
    private FairyScoreParam GetMyScore(List<FairyScoreParam> playerList)
    {
        FairyScoreParam param = null;
        for(int i = 0; i < playerList.Count; i++)
        {
            param = playerList[i];
            if(param != null)
            {
                if(param.m_nRoleId == CommonLogicData.MainPlayerID)
                {
                    break;
                }
                else
                {
                    param = null;
                }
            }
        }
        return param;
    }
    
    /// <summary>
    /// Comparison for List.Sort that puts higher scores first and pushes null entries to the end.
    /// Example: with scores 80 and 120 it returns 40, which places 120 before 80.
    /// </summary>
    private int SortByScore(FairyScoreParam param1, FairyScoreParam param2)
    {
        if(param1 == null)
        {
            return 1;
        }
        if(param2 == null)
        {
            return -1;
        }
        return param2.m_nScore - param1.m_nScore;
    }

    /// <summary>
    /// Same ordering as SortByScore, applied to the VIP buff value.
    /// </summary>
    private int SortByVipBuff(FairyScoreParam param1, FairyScoreParam param2)
    {
        if(param1 == null)
        {
            return 1;
        }
        if(param2 == null)
        {
            return -1;
        }
        return param2.m_nVipBuff - param1.m_nVipBuff;
    }

    /// <summary>
    /// Restarts the arrow animation from its beginning. Nothing happens when no tween is assigned.
    /// </summary>
    private void ShowArrowTween()
    {
        if(m_ArrowTween != null)
        {
            m_ArrowTween.Reset();
            m_ArrowTween.Play(true);
        }
    }

    /// <summary>
    /// Leaves the result screen. If the room is already marked as quit, the room is destroyed and
    /// the fairy scene is loaded. Otherwise the server is sent a quit-mark-award message carrying
    /// the room type, and the match result scene is loaded. The guide moves on only when it sits at
    /// the CheckScore step.
    /// </summary>
    private void OnQuit()
    {
        if(DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.CheckScore)
        {
            DanceGroupFairyData.GoToNextGuide();
        }
        DanceGroupFairyData.ClearDanceResultData();
        if(RoomData.HasQuit)
        {
            BackToWorldData param = new BackToWorldData();
            param.m_strTips = RoomData.QuitTips();
            RoomData.DestroyRoom();
            SceneSwitchMgr.TrySwitch(new FairySceneSwitch());
        }
        else
        {
            GameMsg_C2S_QuitMarkAward req = new GameMsg_C2S_QuitMarkAward();
            req.m_nRoomType = (byte)RoomData.RoomType;
            NetworkMgr.SendMsg(req);
            SceneSwitchMgr.TrySwitch(new MatchResultSceneSwitch());
        }
    }

    #endregion

    #region GameCallback

    /// <summary>
    /// The close button leaves at once through the same path the score countdown uses.
    /// </summary>
    private void OnClickClose()
    {
        OnQuit();
    }

    #endregion
}
