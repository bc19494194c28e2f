/*
 * Fills the six-row schedule of the event, where each row has a title, a time range and a status
 * text. InitTimeTable writes the titles and ranges and sets every status to the not-arrived text.
 * It then rewrites the status of each stage from the current one down to byte value 1. The two
 * registered handlers store the enemy name or the clothing counts from the server and redraw the
 * Matching or Entering row. The status text depends on whether the stage has passed, whether the
 * player signed up and whether an enemy is known.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

public class CatWalkMainUI_TimeTable : NetMonoBehaviour {

    [SerializeField]
    UILabel m_txtTitleSignUp;
    [SerializeField]
    UILabel m_txtTitleMatching;
    [SerializeField]
    UILabel m_txtTitleReady;
    [SerializeField]
    UILabel m_txtTitleEntry;
    [SerializeField]
    UILabel m_txtTitleBattle;
    [SerializeField]
    UILabel m_txtTitleReward;
    [SerializeField]
    UILabel m_txtTimeSignUp;
    [SerializeField]
    UILabel m_txtTimeMatching;
    [SerializeField]
    UILabel m_txtTimeReady;
    [SerializeField]
    UILabel m_txtTimeEntry;
    [SerializeField]
    UILabel m_txtTimeBattle;
    [SerializeField]
    UILabel m_txtTimeReward;
    [SerializeField]
    UILabel m_txtValueSignUp;
    [SerializeField]
    UILabel m_txtValueMatching;
    [SerializeField]
    UILabel m_txtValueReady;
    [SerializeField]
    UILabel m_txtValueEntry;
    [SerializeField]
    UILabel m_txtValueBattle;
    [SerializeField]
    UILabel m_txtValueReward;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestEnemyNameRes, OnMsgGetMatchResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestClothCountRes, OnMsgGetEntryResult);
    }

    public void InitTimeTable()
    {
        // The same suffix tip is added to the end of all six titles.
        string strTitleSuffix = SystemTips.GetTipsContent("CatWalkTimeTable_TitleSuffix");
        m_txtTitleSignUp.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleSignUp") + strTitleSuffix;
        m_txtTitleMatching.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleMatching") + strTitleSuffix;
        m_txtTitleReady.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleReady") + strTitleSuffix;
        m_txtTitleEntry.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleEntry") + strTitleSuffix;
        m_txtTitleBattle.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleBattle") + strTitleSuffix;
        m_txtTitleReward.text = SystemTips.GetTipsContent("CatWalkTimeTable_TitleReward") + strTitleSuffix;
        
        // Each stage's range runs from its own start tick to the start tick of the next stage. End
        // is passed End+1, but SetTimeStagePos reads the reward times for it instead.
        for (byte index = (byte)CatWalkTimeStage.SigningUp; index <= (byte)CatWalkTimeStage.End; ++index)
        {
            SetTimeStagePos((CatWalkTimeStage)index, (CatWalkTimeStage)(index + 1));
        }

        string strNotArrive = SystemTips.GetTipsContent("CatWalkTimeTable_NotArrive");
        m_txtValueSignUp.text = strNotArrive;
        m_txtValueMatching.text = strNotArrive;
        m_txtValueReady.text = strNotArrive;
        m_txtValueEntry.text = strNotArrive;
        m_txtValueBattle.text = strNotArrive;
        m_txtValueReward.text = strNotArrive;

        // Counts down from the current stage and stops before 0, so only stages at or before the
        // current one are refreshed, and later rows keep the not-arrived text. For example, if the
        // current stage has byte value 3, stages 3, 2 and 1 are refreshed in that order. A stage
        // with byte value 0 is never refreshed here.
        for (byte index = (byte)CatWalkData.TimeStage; index > 0; --index)
        {
            RefreshCatWalkStageChange((CatWalkTimeStage)index);
        }
    }

    private void SetTimeStagePos(CatWalkTimeStage beginTimeStage, CatWalkTimeStage endTimeStage)
    {
        string strMonth = SystemTips.GetTipsContent("Time_Month");
        string strDay = SystemTips.GetTipsContent("Time_Day");

        long SignUpStartTime = 0;
        long SignUpEndTime = 0;

        // The End row shows the reward period instead of a range between stage ticks.
        if (beginTimeStage == CatWalkTimeStage.End)
        {
            SignUpStartTime = CatWalkRewardData.BeginTime;
            SignUpEndTime = CatWalkRewardData.EndTime;
        }
        else
        {
            SignUpStartTime = CatWalkData.GetStageTimeTick(beginTimeStage);
            SignUpEndTime = CatWalkData.GetStageTimeTick(endTimeStage);
        }

        // The long values are read as DateTime ticks. The text is the month, the month word, the
        // day, the day word and hours:minutes, with each number padded to two digits.
        System.DateTime d = new System.DateTime(SignUpStartTime);
        string str = d.Month.ToString("00") + strMonth + d.Day.ToString("00") + strDay + d.Hour.ToString("00") + ":" + d.Minute.ToString("00");
        // When the start and end ticks are equal, a single time is shown with no range.
        if (SignUpStartTime != SignUpEndTime)
        {
            d = new System.DateTime(SignUpEndTime);
            str += " - " + d.Month.ToString("00") + strMonth + d.Day.ToString("00") + strDay + d.Hour.ToString("00") + ":" + d.Minute.ToString("00");
        }

        switch (beginTimeStage)
        {
            case CatWalkTimeStage.SigningUp:
                m_txtTimeSignUp.text = str;
                break;
            case CatWalkTimeStage.Matching:
                m_txtTimeMatching.text = str;
                break;
            case CatWalkTimeStage.Preparing:
                m_txtTimeReady.text = str;
                break;
            case CatWalkTimeStage.Entering:
                m_txtTimeEntry.text = str;
                break;
            case CatWalkTimeStage.Fighting:
                m_txtTimeBattle.text = str;
                break;
            case CatWalkTimeStage.End:
                m_txtTimeReward.text = str;
                break;
            // Other stages write to no label.
            default:
                break;
        }
    }

    void OnMsgGetMatchResult(GameMsgBase msg)
    {
        // The message is stored before the Matching row is redrawn, so the row reads the new name.
        CatWalkData.SetEnemyName(msg as GameMsg_S2C_TShow_RequestEnemyName);
        RefreshCatWalkStageChange(CatWalkTimeStage.Matching);
    }

    void OnMsgGetEntryResult(GameMsgBase msg)
    {
        // The same order applies here: the clothing counts are stored, then the Entering row is
        // redrawn.
        CatWalkData.SetEquipCount(msg as GameMsg_S2C_TShow_RequestClothCountRes);
        RefreshCatWalkStageChange(CatWalkTimeStage.Entering);
    }

    void RefreshCatWalkStageChange(CatWalkTimeStage timeStage)
    {
        // Only a stage earlier than the current one counts as passed. The current stage and any
        // later stage do not.
        bool isOutOfStage = (byte)timeStage < (byte)CatWalkData.TimeStage;
        // The sign-up row depends only on whether the stage has passed and whether the player
        // signed up. Enemy data plays no part.
        if (timeStage == CatWalkTimeStage.SigningUp)
        {
            if (isOutOfStage)
            {
                // Once sign-up has passed, the row shows the out-of-stage text whatever the
                // sign-up state.
                m_txtValueSignUp.text = SystemTips.GetTipsContent("CatWalkTimeTable_OutStage");
            }
            else
            {
                if (CatWalkData.IsAlreadySignUp)
                {
                    m_txtValueSignUp.text = SystemTips.GetTipsContent("CatWalkTimeTable_ValueSignUp2");
                }
                else
                {
                    m_txtValueSignUp.text = SystemTips.GetTipsContent("CatWalkTimeTable_ValueSignUp1");
                }
            }
        }
        else
        {
            UILabel curLabel = null;
            string describeContent = null;
            // Each case picks its row's label and builds the descriptive text only when the player
            // signed up and has an enemy. The Entering text puts the player's and the enemy's
            // clothing counts after an empty first slot.
            switch(timeStage)
            {
                case CatWalkTimeStage.Matching:
                    curLabel = m_txtValueMatching;
                    if (!isOutOfStage)
                    {
                        if (CatWalkData.IsAlreadySignUp && CatWalkData.HasEnemy)
                        {
                            describeContent = SystemTips.GetTipsContent("CatWalkTimeTable_ValueMatching", new string[] { string.Empty, CatWalkData.StrEnemyName });
                        }
                    }
                    break;
                case CatWalkTimeStage.Preparing:
                    curLabel = m_txtValueReady;
                    if(!isOutOfStage)
                    {
                        if(CatWalkData.IsAlreadySignUp && CatWalkData.HasEnemy)
                        {
                            describeContent = SystemTips.GetTipsContent("CatWalkTimeTable_ValueReady");
                        }
                    }
                    break;
                case CatWalkTimeStage.Entering:
                    curLabel = m_txtValueEntry;
                    if (!isOutOfStage)
                    {
                        if (CatWalkData.IsAlreadySignUp && CatWalkData.HasEnemy)
                        {
                            describeContent = SystemTips.GetTipsContent("CatWalkTimeTable_ValueEntry", new string[] { string.Empty, 
                                                                                                                    CatWalkData.OurEquipCount.ToString(),
                                                                                                                    CatWalkData.EnemyEquipCount.ToString()});
                        }
                    }
                    break;
                case CatWalkTimeStage.Fighting:
                    curLabel = m_txtValueBattle;
                    if (!isOutOfStage)
                    {
                        if (CatWalkData.IsAlreadySignUp && CatWalkData.HasEnemy)
                        {
                            describeContent = SystemTips.GetTipsContent("CatWalkTimeTable_ValueBattle");
                        }
                    }
                    break;
                case CatWalkTimeStage.End:
                    curLabel = m_txtValueReward;
                    if (!isOutOfStage)
                    {
                        if (CatWalkData.IsAlreadySignUp && CatWalkData.HasEnemy)
                        {
                            describeContent = SystemTips.GetTipsContent("CatWalkTimeTable_ValueReward");
                        }
                    }
                    break;
            }

            // A stage outside the cases leaves curLabel null and only logs an error. Otherwise the
            // checks run in order: a passed stage gives the out-of-stage text, not signed up gives
            // the not-signing-up text, signed up with no enemy gives the not-matched text, and
            // only signed up with an enemy shows describeContent.
            if(curLabel != null)
            {
                if(isOutOfStage)
                {
                    curLabel.text = SystemTips.GetTipsContent("CatWalkTimeTable_OutStage");
                }
                else
                {
                    if(CatWalkData.IsAlreadySignUp)
                    {
                        if (CatWalkData.HasEnemy)
                        {
                            curLabel.text = describeContent;
                        }
                        else
                        {
                            curLabel.text = SystemTips.GetTipsContent("CatWalkMain_NotMatchEnemy");
                        }
                    }
                    else
                    {
                        curLabel.text = SystemTips.GetTipsContent("CatWalkMain_NotSigningUp");
                    }
                }
            }
            else
            {
                Debug.LogError("CatWalkMainUI_TimeTable RefreshCatWalkStageChange,curLabel can not be null. Stage = " + timeStage);
            }
        }
    }

    public void Release()
    {

    }
}
