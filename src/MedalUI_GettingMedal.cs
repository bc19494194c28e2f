/*
 * Controls the medal-obtaining page. ShowMedalGettingPage asks the server for condition info and
 * waits, and the reply sets the page count and builds the list. A medal-info reply refreshes the
 * list. A claim reply shows a success or failure tip, and on success it refreshes both the list
 * and the finished-medal marker. The handlers are registered in Start, so replies that arrive
 * before Start are not handled here.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Data.Tips;


public class MedalUI_GettingMedal : NetMonoBehaviour {

    [SerializeField]
	private MedalUI_GettingMedalList m_medalGettingList;	//actually use.
    [SerializeField]
    private int m_nItemCount;
    [SerializeField]
    private GameObject m_MedalTips;
    private int m_nMaxPage;
    public int MaxPage
    {
        get { return m_nMaxPage; }
    }
    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    #region general methods
	
	void Start () {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO, new NetMsgProcessor(OnMsg_GetGettingList));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, new NetMsgProcessor(OnMsg_GetMedalInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDAL, new NetMsgProcessor(OnMsg_GetMedal));
	}

    private void OnMsg_GetMedal(GameMsgBase msg)
    {
        GameMsg_S2C_Medal_GetConditionReward gameMsg = msg as GameMsg_S2C_Medal_GetConditionReward;
        if (gameMsg != null)
        {
            // Only eMedalGetConditionRewardSuccess means success; any other code picks a failure tip
            // whose key ends in that code.
            if (gameMsg.m_nErrorCode != (byte)eMedalGetConditionReward.eMedalGetConditionRewardSuccess)
            {
                // The tip key ends in the error code; code 3, for example, reads
                // "Medal_GetMedalFail3". The return skips the list and marker refresh.
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_GetMedalFail" + gameMsg.m_nErrorCode), null);
                return;
            }

            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_GetMedalSuc"), null);
            m_medalGettingList.RefreshMedalGettingList();
            RefreshTipsShow();
        }
    }

    private void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        // Reloads the current page; that page again checks for medal IDs without info before
        // building.
        m_medalGettingList.RefreshMedalGettingList();
    }

    private void OnMsg_GetGettingList(GameMsgBase msg)
    {
        InitMedalGettingList();
    }

    #endregion

    #region Medal getting list page info

    public void ShowMedalGettingPage()
    {
        GameMsg_C2S_GetMedalConditionInfo gameMsgConditionInfo = new GameMsg_C2S_GetMedalConditionInfo();
        NetworkMgr.SendMsg(gameMsgConditionInfo);
        // Waits for the condition-info reply, which OnMsg_GetGettingList handles.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO);
    }

    private void InitMedalGettingList()
    {
        // Ceiling division: 10 medals at 4 per page gives (10 + 3) / 4 = 3 pages, and 0 medals
        // gives 0.
        m_nMaxPage = (MedalData.MedalGettingCount + ItemCount - 1) / ItemCount;
        m_medalGettingList.InitMedalGetting();

        RefreshTipsShow();
    }

    private void OnMsg_GetLibraryBaseInfo(GameMsgBase msg)
    {
        m_medalGettingList.RefreshMedalGettingList();
    }

    #endregion

    #region clean methods

    public void ClearAllGettingResources()
    {
        // Hands the cleanup to the list, which hides and frees the current unit's rows.
        m_medalGettingList.FreeResources();
    }

    private void RefreshTipsShow()
    {
        //has finish medal.
        m_MedalTips.SetActive(MedalData.HasFinishMedal());
    }

    #endregion

}
