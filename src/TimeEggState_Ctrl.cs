/*
 * Main time-egg window. On show it makes sure the reward lists are filled, then shows the room or
 * world panel chosen by the window's extra data. Rewards come straight from TimeEggData when
 * already loaded; otherwise a query is sent, and the reply, handled by the processor registered in
 * Start, fills the two reward lists. The room panel gets the egg for the current amusement scene
 * and the world panel gets the full egg list.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Network;
using PrideLor.Client.Network.TimeEgg;

public class TimeEggState_Ctrl : UIWnd
{
    [UnityEngine.SerializeField]
    private RewardUI_RewardList m_EggRewardList;
    [UnityEngine.SerializeField]
    private RewardUI_RewardList m_ExtraRewardList;
    [UnityEngine.SerializeField]
    private Glob_HelpCtrl m_PuzzleHelp;
    [UnityEngine.SerializeField]
    private TimeEggStateRoom_Ctrl m_RoomPanel;
    [UnityEngine.SerializeField]
    private TimeEggStateWorld_Ctrl m_WorldPanel;

    #region ExtendFunction

    public override void OnShowWnd(WndData wndData)
    {
        if (TimeEggData.IsRewardLoaded)
        {
            InitReward();
        }
        else
        {
            Request();   
        }

        // ExData is unboxed as byte before the enum conversion, so the caller must pass a boxed
        // byte; a boxed int or a boxed enum throws InvalidCastException.
        TimeEggData.TimeEggLocation uiType = (TimeEggData.TimeEggLocation)(byte)wndData.ExData;
        Init(uiType);

        base.OnShowWnd(wndData);
    }

    private void Init(TimeEggData.TimeEggLocation uiType)
    {
        if(uiType == TimeEggData.TimeEggLocation.Room)
        {
            m_RoomPanel.gameObject.SetActive(true);
            m_WorldPanel.gameObject.SetActive(false);
            if (m_RoomPanel != null)
            {
                // In a room the egg is looked up by the current amusement scene id; a null result
                // makes the room panel show its no-egg state.
                TimeEggInfo eggInfo = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
                m_RoomPanel.Init(eggInfo);
            }
        }
        else
        {
            m_RoomPanel.gameObject.SetActive(false);
            m_WorldPanel.gameObject.SetActive(true);
            if (m_WorldPanel != null)
            {
                m_WorldPanel.Init(TimeEggData.GetTimeEggList());
            }
        }
    }

	void Start ()
    {
        // Registered in Start so the reply to the query sent by Request is routed to
        // OnQueryTimeEggReward.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QueryTimeEggReward, OnQueryTimeEggReward);
	}

    #endregion ExtendFunction

    #region UI响应事件

    void OnClickBtnClose()
    {
        UIMgr.HideUI(UIID);
    }

    void OnClickBtnRule()
    {
        m_PuzzleHelp.gameObject.SetActive(true);
        m_PuzzleHelp.SetHelp(TimeEggData.EggTitle, TimeEggData.EggContent);
        m_PuzzleHelp.Show();
    }
    #endregion

    #region msg 网络消息

    void OnQueryTimeEggReward(GameMsgBase msg)
    {
        InitReward();
    }
    #endregion

    #region Function

    void InitReward()
    {
        // The main egg rewards and the extra rewards fill separate lists, each with its own money
        // amount.
        InitEggRewardItemList(TimeEggData.GetRewardList(), TimeEggData.Money);
        InitExtraRewardItemList(TimeEggData.GetExtraRewardList(), TimeEggData.ExtraMoney);
    }

    private void InitEggRewardItemList(System.Collections.Generic.List<RewardItemElem> rewardList, int money)
    {
        m_EggRewardList.InitItemList(rewardList, money);
    }

    private void InitExtraRewardItemList(System.Collections.Generic.List<RewardItemElem> rewardList, int money)
    {
        m_ExtraRewardList.InitItemList(rewardList, money);
    }

    private void OnClickGoAmusementHall()
    {
        // The window closes first; the building is entered only if the current scene exists and
        // has a WorldScene component.
        UIMgr.HideUI(UIID);
		if (CSceneBehaviour.Current != null)
        {
            WorldScene wScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (wScene != null)
            {
                wScene.EnterBuilding(UIFlag.ui_amusementhall);
            }
        }

    }

    #endregion Fuction

    #region Net
    private void Request()
    {
        if (TimeEggData.IsRewardLoaded == false)
        {
            GameMsg_C2S_QueryTimeEggReward msg = new GameMsg_C2S_QueryTimeEggReward();
            NetworkMgr.SendMsg(msg);

            // The wait is keyed to the same reply message type that OnQueryTimeEggReward handles.
            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_QueryTimeEggReward);
        }
    }
    #endregion
}
