/*
 * Runs the Big Mama tutorial as a chain of steps, each ending in a callback or FSM event that
 * starts the next. InitGuide shows an opening story, and StartFightGuide then asks the PlayMaker
 * FSM for the fight button. Its click loads the stage, where guide balls raise a practice score.
 * The reward and help steps are closed by Messenger events, and each shows a short story before
 * moving on. FinishGuide, reached after the last story or a confirmed skip, frees the camera and
 * hands control back to the room window, while ClearGuide stops coroutines and removes the
 * listeners InitGuide added.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic;

public class DanceGroup_BigMamaGuideCtrl : MonoBehaviour 
{
    /// <summary>
    /// Room window that receives FinishGuide at the end and owns the rule panel shown by the help
    /// step.
    /// </summary>
    [SerializeField] DanceGroup_BigMamaRoomWnd m_RoomCtrl;
    [SerializeField] DanceGroup_BigMamaStoryCtrl m_StoryCtrl;
    /// <summary>
    /// Balls shown one at a time in array order; the current ball index selects the entry.
    /// </summary>
    [SerializeField] DanceGroup_BigMamaGuideBall[] m_ArrayGuideBall;

    [SerializeField]    GameObject  m_GoGuideNeedHide;
    [SerializeField]    GameObject  m_GoGuideRoom;
    [SerializeField]    GameObject  m_GoGuideStage;
    [SerializeField]    GameObject  m_GoGuideFight;
    [SerializeField]    GameObject  m_GoGuideReward;
    [SerializeField]    GameObject  m_GoGuideHelp;
    [SerializeField]    GameObject  m_GoGuideTarget;
    [SerializeField]    GameObject  m_GoGuideScore;

    [SerializeField]    UIImageButton   m_BtnGuideFight;
    [SerializeField]    UIImageButton   m_BtnGuideReward;
    [SerializeField]    UIButtonMessage m_BtnMessage;

    [SerializeField]    UILabel m_LabelName;
    [SerializeField]    UILabel m_LabelScore;

    [SerializeField]    PlayMakerFSM            m_FsmGuide;
    [SerializeField]    CreatePrefab            m_PrefabBigMamaTarget;

    /// <summary>
    /// NPC that speaks in every story built here, and the key used to look up the opening story.
    /// </summary>
    byte m_nGuideNpcID = 3;
    int m_nBallIndex;
    int m_nCurScore;
    /// <summary>
    /// Points added per ball click: three clicks give 500, 1000 and then 1500.
    /// </summary>
    int m_nPerScore = 500;
    DanceGroup_BigMamaTargetScore                   m_BigMamaScore;


/*#####################################################################################################*/
    // 创建记分牌,并初始化
    void CreatepPrefab()
    {
        // Kept in a field so InitGuide and OnClickGuideBall can update it; both check it for null
        // first.
        m_BigMamaScore = m_PrefabBigMamaTarget.CreateItemPrefab<DanceGroup_BigMamaTargetScore>();
    }

    //初始化引导
    public void InitGuide()
    {
        CreatepPrefab();

        //将标志置为显示引导
        DanceGroupBigMamaData.m_bInGuide = true;

        // These handlers end the reward and help steps; ClearGuide removes the same pair, so the
        // two calls must stay matched.
        Messenger.AddListener("BIGMAMA_GUIDE_SHOWREWARD", FinishRewardGuide);
        Messenger.AddListener("BIGMAMA_GUIDE_SHOWHELP", FinishHelpGuide);

        //发送引导已完成消息
        GameMsg_C2S_CompleteBigMamaGuide msg = new GameMsg_C2S_CompleteBigMamaGuide();
        // Completion is reported to the server when the guide starts, not when the player reaches
        // the end.
        NetworkMgr.SendMsg(msg);

        DanceGroupBigMamaData.m_bNeedGuide = false;


        //设置引导镜头
        if( null != CSceneBehaviour.Current )
        {
            BigMamaScene scene = CSceneBehaviour.Current.GetComponent<BigMamaScene>();
            if( null != scene )
            {
                scene.SetGuideCamera();
            }
        }

        PlayerBase player = CommonLogicData.MainPlayer;

        if( null != player && player.RoleAttr != null )
        {
            m_LabelName.text    = player.RoleAttr.RoleName;
        }
        m_LabelScore.text   = m_nCurScore.ToString();

        if( null != m_BigMamaScore )
        {
            // Passes the fixed value 2000 to the scoreboard's guide mode before any ball is
            // clicked.
            m_BigMamaScore.SetGuide(2000u);
        }

        m_GoGuideNeedHide.SetActive(false);
        m_GoGuideRoom.SetActive(false);
        m_GoGuideStage.SetActive(false);

        //展示剧情
        BigMamaStoryData data       = DanceGroupMgr.GetStoryByNpcID(m_nGuideNpcID);
        if(null != data )
        {
            m_StoryCtrl.gameObject.SetActive(true);
            m_StoryCtrl.InitStory(data, StartFightGuide);
        }
        

    }

    //清除引導
    public void ClearGuide()
    {
        // Stops the named loading coroutines so none of them can reopen panels or call FinishGuide
        // after clearing.
        StopAllCoroutines();

        DanceGroupBigMamaData.m_bInGuide    = false;
        Messenger.RemoveListener("BIGMAMA_GUIDE_SHOWREWARD", FinishRewardGuide);
        Messenger.RemoveListener("BIGMAMA_GUIDE_SHOWHELP", FinishHelpGuide);


        m_StoryCtrl.ClearStory();
        m_StoryCtrl.gameObject.SetActive(false);


        m_GoGuideRoom.SetActive(false);
        m_GoGuideStage.SetActive(false);

    }


    // 点击引导球
    public void OnClickGuideBall()
    {  
        // The index moves forward before the check, so the third click (index 3) pauses for the
        // target step and does not show a ball.
        m_nBallIndex++;
        m_nCurScore         += m_nPerScore;
        m_LabelScore.text   = m_nCurScore.ToString();

        if( null != m_BigMamaScore )
        {
            m_BigMamaScore.RefreshScore((uint)m_nCurScore);
        }

        if( 3 == m_nBallIndex )
        {
            StartTargetGuide();
        }
        else
        {
            // Once the index reaches the array length, SetGuideBall moves on to the score step.
            SetGuideBall(m_nBallIndex);
        }
    }


/*#####################################################################################################*/
    // 结束引导
    void FinishGuide()
    {
        // Started by name, so StopAllCoroutines in ClearGuide can stop it.
        StartCoroutine("FinishGuideLoading");
    }

    // 显示领取奖励引导
    void StartRewardGuide()
    {
        StartCoroutine("StartRewardLoading");
    }

/*#####################################################################################################*/
    //开始舞台引导
    IEnumerator StartGuideLoading()
    {
        // Steps the switching iterator by hand, once per frame, until it ends.
        IEnumerator itor = SwitchingControl.ShowSwitching( true, 100 );
        while(itor.MoveNext())
        {
            yield return null;
        }
        // Keeps the switching screen up for one extra second before hiding it and building the
        // stage view.
        yield return new WaitForSeconds(1 );
        SwitchingControl.HideSwitching();

        m_GoGuideFight.SetActive(false);
        // Turns off the fight button so a second click cannot start another loading run.
        m_BtnGuideFight.isEnabled   = false;
        
        m_StoryCtrl.gameObject.SetActive(false);
        m_GoGuideNeedHide.SetActive(false);
        m_GoGuideRoom.SetActive(false);
        m_GoGuideStage.SetActive(true);
        
        //显示球
        SetGuideBall(m_nBallIndex);
    }


    IEnumerator StartRewardLoading()
    {
        IEnumerator itor = SwitchingControl.ShowSwitching( true, 100 );
        while(itor.MoveNext())
        {
            yield return null;
        }
        yield return new WaitForSeconds(1 );
        SwitchingControl.HideSwitching();
        
        StartShowRewardGuide();
    }

    //结束引导
    IEnumerator FinishGuideLoading()
    {
        IEnumerator itor = SwitchingControl.ShowSwitching( true, 100 );
        while(itor.MoveNext())
        {
            yield return null;
        }
        yield return new WaitForSeconds(1 );

        // The guide camera set in InitGuide is released only on this path, while the switching
        // screen still covers the view.
        if( null != CSceneBehaviour.Current )
        {
            BigMamaScene tempScene = CSceneBehaviour.Current.GetComponent<BigMamaScene>();
            if( null != tempScene )
            {
                tempScene.FreeCamera();
            }
        }

        SwitchingControl.HideSwitching();

        // Returns control to the room window after the switching screen is gone.
        m_RoomCtrl.FinishGuide();
    }


/*#####################################################################################################*/
    //设置引导球
    void SetGuideBall( int index )
    {
        // An index past the end is taken as all balls done; a null entry shows nothing and does
        // not advance.
        if( index < m_ArrayGuideBall.Length )
        {
            DanceGroup_BigMamaGuideBall guideBall      = m_ArrayGuideBall[index];
            if( null != guideBall)
            {
                guideBall.gameObject.SetActive(true);
                guideBall.InitGuideBall();
            }
        }
        else
        {
            StartScoreGuide();
        }
    }

    // 显示下一个球
    void    ShowNextGuideBall()
    {
        m_GoGuideTarget.SetActive(false);
        // Clears the message target so a later click on that button does nothing until the FSM
        // sets a new function.
        m_BtnMessage.functionName   = string.Empty;

        SetGuideBall( m_nBallIndex );
    }

    /// <summary>
    /// Opening story callback: hides the story and stage, shows the room, and lets the FSM point at
    /// the fight button.
    /// </summary>
    void StartFightGuide()
    {
        m_StoryCtrl.gameObject.SetActive(false);
        m_GoGuideStage.SetActive(false);

        m_GoGuideNeedHide.SetActive(true);
        m_GoGuideRoom.SetActive(true);

        m_FsmGuide.SendEvent("ShowFightBtn");
    }

    /// <summary>
    /// Reached when the ball index reaches 3; ShowNextGuideBall then continues from that index.
    /// </summary>
    void StartTargetGuide()
    {
        m_FsmGuide.SendEvent("ShowTarget");
    }

    void StartScoreGuide()
    {
        m_FsmGuide.SendEvent("ShowScore");
    }

    //显示领取奖励引导
    void    StartShowRewardGuide()
    {
        m_GoGuideScore.SetActive(false);
        m_BtnMessage.functionName   = string.Empty;
        m_StoryCtrl.gameObject.SetActive(false);
        m_GoGuideStage.SetActive(false);

        m_GoGuideNeedHide.SetActive(true);
        m_GoGuideRoom.SetActive(true);

        m_FsmGuide.SendEvent("ShowRewardBtn");
    }

    // 完成客户端显示领取奖励引导
    void FinishRewardGuide()
    {
        m_BtnGuideReward.isEnabled = false;

        // Builds a one-line story in code, with its text taken from the tips table, and does not
        // look one up by NPC.
        BigMamaStoryData newSotryData       = new BigMamaStoryData();
        newSotryData.m_ListNpcID.Add(m_nGuideNpcID);

        string strContents = SystemTips.GetTipsContent("BigMama_FinishRewardGuide");
        BigMamaStoryContent newStoryContent = new BigMamaStoryContent(m_nGuideNpcID, strContents);
        newSotryData.m_ListContent.Add(newStoryContent);

        m_StoryCtrl.gameObject.SetActive(true);
        // When this story ends, StartHelpGuide runs.
        m_StoryCtrl.SetNewStory(newSotryData, StartHelpGuide );

    }

    // 显示说明界面
    void StartHelpGuide()
    {
        m_StoryCtrl.gameObject.SetActive(false);
        m_GoGuideStage.SetActive(false);

        m_GoGuideNeedHide.SetActive(true);
        m_GoGuideRoom.SetActive(true);

        m_FsmGuide.SendEvent("ShowHelpBtn");
    }

    // 完成客户端显示说明引导
    void FinishHelpGuide()
    {
        BigMamaStoryData newSotryData       = new BigMamaStoryData();
        newSotryData.m_ListNpcID.Add(m_nGuideNpcID);
        // Lists a second speaker with id 0 next to the guide NPC; the second line below is tagged
        // with that id.
        newSotryData.m_ListNpcID.Add(0);

        string strContents = SystemTips.GetTipsContent("BigMama_FinishHelpGuide_1");
        BigMamaStoryContent newStoryContent = new BigMamaStoryContent(m_nGuideNpcID, strContents);
        newSotryData.m_ListContent.Add(newStoryContent);
        
        strContents     = SystemTips.GetTipsContent("BigMama_FinishHelpGuide_2");
        newStoryContent = new BigMamaStoryContent(0, strContents);
        newSotryData.m_ListContent.Add(newStoryContent);

        m_StoryCtrl.gameObject.SetActive(true);
        // The last story of the guide; its end starts the closing coroutine.
        m_StoryCtrl.SetNewStory(newSotryData, FinishGuide);
    }

    void    OnClickGuideFightBtn()
    {
        StartCoroutine(   "StartGuideLoading"   );
    }

    void    OnClickGuideRewardBtn()
    {
        m_GoGuideReward.SetActive(false);
        GameMsg_C2S_RequestBigMamaGuideReward msg       = new GameMsg_C2S_RequestBigMamaGuideReward();
        // Type 0 is sent from the normal reward step; DoSkipGuide sends type 1.
        msg.m_nRewardType   = 0;
        NetworkMgr.SendMsg(msg);

        // Shows the wait state until the server's reward response arrives; the step moves on when
        // the SHOWREWARD message fires.
        MsgWaitMgr.StartWaiting( new GameMsgType[]{ GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes });
    }

    void    OnClickGuideHelpBtn()
    {
        m_GoGuideHelp.SetActive(false);
        // Opens the room's rule panel; the SHOWHELP message later moves the guide to its closing
        // story.
        m_RoomCtrl.RuleCtrl.gameObject.SetActive(true);
    }
/*#####################################################################################################*/
    void    OnClickSkipGuide()
    {
        string strContents      = SystemTips.GetTipsContent("BigMama_SkipGuide");
	    // Only the yes answer calls DoSkipGuide; no answer has a callback, so the guide goes on.
	    TipsBoxMgr.ShowYesNoTipsBox( strContents,  DoSkipGuide, null);
    }

    void    DoSkipGuide()
    {
        // Asks for the skip reward only if the reward has not already been received, so the player
        // cannot claim it twice.
        if( false == DanceGroupBigMamaData.m_bGetGuideReward )
        {
            GameMsg_C2S_RequestBigMamaGuideReward msg       = new GameMsg_C2S_RequestBigMamaGuideReward();
            msg.m_nRewardType   = 1;
            NetworkMgr.SendMsg(msg);
        }
        
        DanceGroupBigMamaData.m_bSkipGuide  = true;

        // Skipping uses the same closing path as normal completion, so the camera is freed and the
        // room window is told either way.
        FinishGuide();
    }

}
