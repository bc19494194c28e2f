/*
 * Lets the player vote for a room member by spending vote card items. ShowVote stores the target
 * and fills in its name and a tip naming the vote card. The confirm button checks the typed count
 * against the cards owned, then either asks for confirmation or offers to buy cards. Confirming
 * sends the vote message with the stored target and count, and closing clears the target, the
 * input and the count.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

public class LiveRoomVoteUI_Ctrl : MonoBehaviour 
{
    [SerializeField] 
    private UILabel m_VoteCount;
    [SerializeField] 
    private UILabel m_VoteRoleName;
    [SerializeField] 
    private UILabel m_Tips;

    private RoomPlayer m_VotePlayer;
    /// <summary>
    /// Count accepted by OnClickSureBtn and read later by OnVoteCallBack; CloseVoteUI sets it back
    /// to 0.
    /// </summary>
    private int m_VoteNum;

    public void ShowVote( RoomPlayer player )
    {
        if (player == null)
        {
            Debug.Log("Show Vote Error: player is null");
            return;
        }

        m_VotePlayer = player;
        m_VoteRoleName.text = player.RoleName;

        string name = string.Empty;

        // If the vote card item is not found, the tip is built with an empty name.
        CItemInfo buyCardInfo = ItemDataMgr.GetByID(SystemManager.SysMgr.m_VoteCard);
        if (buyCardInfo != null)
        {
            name = buyCardInfo.m_strName;
        }

        m_Tips.text = SystemTips.GetTipsContent( "LiveRoom_VoteInputTip" , new string[] { string.Empty, name });
    }

    private void OnClickBackBtn()
    {
        CloseVoteUI();
    }

    private void CloseVoteUI()
    {
        gameObject.SetActive(false);
        m_VotePlayer = null;
        m_VoteCount.text = string.Empty;
        m_VoteNum = 0;
    }

    private void OnClickSureBtn()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("LiveRoomVoteUI_Ctrl OnClickSureBtn, NewPlayer can not be null.");
            return;
        }

        if (m_VotePlayer != null)
        {
            int value = 0;
            // Parses the count, requires it to be above 0, then compares it with all vote cards
            // the main player holds. Owning 3 and entering 2 asks for confirmation, while entering
            // 5 offers the mall instead.
            if (int.TryParse(m_VoteCount.text, out value))
            {
                uint owenCount = (uint)player.RoleItem.GetAllItemTotalCount(SystemManager.SysMgr.m_VoteCard);
                if (value > 0)
                {
                    if (owenCount >= value)
                    {
                        m_VoteNum = value;
                        string tipsContent = SystemTips.GetTipsContent("LiveRoom_InvoteTips", new string[] { string.Empty, value.ToString(), m_VotePlayer.RoleName});
                        TipsBoxMgr.ShowYesNoTipsBox(tipsContent, OnVoteCallBack, null);
                    }
                    else
                    {
                        string strTip = SystemTips.GetTipsContent("LiveRoom_NoInvoteCard");
                        // The card ID is passed as the callback argument so OnGotoMallCart can
                        // open the cart with it.
                        TipsBoxMgr.ShowYesNoTipsBox(strTip, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (object)SystemManager.SysMgr.m_VoteCard, null, null);
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_VoteInputInValidID"), null);
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_InputInValidID"), null);
            }
        }
    }
    
    private void OnGotoMallCart( object idObj )
    {
        // Unboxes the ID handed over by the tips box and opens the mall cart with just that item.
        uint ID = (uint)idObj;
        CartControl.CartType type = CartControl.CartType.Normal | CartControl.CartType.FontEffect;
        System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
        ids.Add( ID );
        CartControl.CallMallCart( type, ids );
    }

    private void OnVoteCallBack()
    {
        // Uses the target and count stored when the confirm box was shown; CloseVoteUI runs after
        // sending and clears both.
        GameMsg_C2S_Vote msg = new GameMsg_C2S_Vote();
        msg.m_RoleID = m_VotePlayer.RoleID;
        msg.m_VoteNum = (uint)m_VoteNum;
        NetworkMgr.SendMsg(msg);
        CloseVoteUI();
    }

    private void OnClickScanRoleInfo()
    {
        // Does nothing once CloseVoteUI has cleared the target.
        if (m_VotePlayer != null)
        {
            MainLogic.RequestViewInfocard(m_VotePlayer.RoleID);
        }
    }
}
