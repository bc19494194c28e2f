/*
 * Drives the festival activity window, which combines free gifts, wishing and blessing friends.
 * When shown, it hides the three popup panels and asks the server for any of the three activity
 * data sets that are not yet filled. It then runs a coroutine that waits for all three to report
 * m_HasSerialize before filling the panels and setting ReadyShow. Server replies arrive through
 * processors registered in Start: success handlers refresh a panel or open the reward window, and
 * failure handlers build a localized tip key from the error type. Child panels call the public
 * Request methods to open the word picker or send bless and reward messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.Activity;

public class FestivalUI_Control : UIWnd
{
    /// <summary>
    /// Gift slots matched to m_FreeGiftIndex by position: SetFreeGiftInfo shows slot i for the i-th
    /// gift.
    /// </summary>
    [SerializeField]
    FestivalUI_FreeGiftType[] m_GiftGroup;

    [SerializeField]
    FestivalUI_WishItemList m_WishItemList;

    [SerializeField]
    UILabel m_WishCount;

    [SerializeField]
    UIImageButton m_WishBtn;

    [SerializeField]
    FestivalUI_BlessList m_BlessList;

    [SerializeField]
    FestivalUI_BlessReward m_BlessReward;

    [SerializeField]
    FestivalUI_BlessFriend m_BlessFriend;

    [SerializeField]
    FestivalUI_BlessWord m_BlessWord;

    [SerializeField]
    UILabel m_BeBlessed;

    [SerializeField]
    UIImageButton m_GetBlessRewardBtn;

    [SerializeField]
    UIImageButton m_BlessFriendBtn;

    public override void OnShowWnd(WndData wndData)
    {
        // The popups are hidden on every show, so one left open on an earlier visit does not
        // reappear.
        m_BlessReward.gameObject.SetActive(false);
        m_BlessFriend.gameObject.SetActive(false);
        m_BlessWord.gameObject.SetActive(false);
        // Only unfilled data sets are requested here; the coroutine below then polls until all
        // three are filled.
        RequestFestivalAcitivity();
        StartCoroutine(SetAllInfo());
    }

    /// <summary>
    /// Called by child panels to open the bless word picker for the given role.
    /// </summary>
    public void RequestShowBlessWord(uint roleId)
    {
        m_BlessWord.gameObject.SetActive(true);
        m_BlessWord.SetWordInfo(roleId);
    }

    /// <summary>
    /// The reply goes to OnGetBlessFriendSuc, which closes the word picker, or to
    /// OnGetBlessFriendFail.
    /// </summary>
    public void RequestSendBlessWord(uint roleId, byte wordIndex)
    {
        GameMsg_C2S_BlessFriend msg = new GameMsg_C2S_BlessFriend();
        msg.m_FriendId = roleId;
        msg.m_BlessWord = wordIndex;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// The reply goes to OnGetBlessRewardSuc or OnGetBlessRewardFail.
    /// </summary>
    public void RequestGetBlessReward(byte index)
    {
        GameMsg_C2S_GetFestivalBlessReward msg = new GameMsg_C2S_GetFestivalBlessReward();
        msg.m_Index = index;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Unity runs Start once per component, so these nine processors are registered once rather
    /// than on each OnShowWnd.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalGiftSuc,new NetMsgProcessor(OnGetGiftSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalGiftFail, new NetMsgProcessor(OnGetGiftFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FestivalWishSuc, new NetMsgProcessor(OnWishSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FestivalWishFail, new NetMsgProcessor(OnWishFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc, new NetMsgProcessor(OnGetBlessRewardSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessRewardFail, new NetMsgProcessor(OnGetBlessRewardFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessFriendSuc, new NetMsgProcessor(OnGetBlessFriendSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessFriendFail, new NetMsgProcessor(OnGetBlessFriendFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlessFromFriend, new NetMsgProcessor(OnGetBlessFromFriend));
    }

    void RequestFestivalAcitivity()
    {
        // An info object that is null or already filled is skipped. For example, if only the wish
        // info is unfilled, only GameMsg_C2S_GetFestivalWishInfo is sent.
        if (AllActivityData.m_FreeGiftInfo != null && !AllActivityData.m_FreeGiftInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalFreeGiftInfo msg1 = new GameMsg_C2S_GetFestivalFreeGiftInfo();
            NetworkMgr.SendMsg(msg1);
        }
        if (AllActivityData.m_WishInfo != null && !AllActivityData.m_WishInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalWishInfo msg2 = new GameMsg_C2S_GetFestivalWishInfo();
            NetworkMgr.SendMsg(msg2);
        }
        if (AllActivityData.m_BlessInfo != null && !AllActivityData.m_BlessInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalBlessInfo msg3 = new GameMsg_C2S_GetFestivalBlessInfo();
            NetworkMgr.SendMsg(msg3);
        }
    }

    IEnumerator SetAllInfo()
    {
        // Every slot is hidden first, and SetFreeGiftInfo later shows only as many slots as there
        // are gifts.
        int groupLength = m_GiftGroup.Length;
        for (int i = 0; i < groupLength; i++)
        {
            m_GiftGroup[i].gameObject.SetActive(false);
        }
        // Yields one frame at a time for as long as any of the three data sets is still unfilled.
        while (AllActivityData.m_FreeGiftInfo.m_HasSerialize == false
            || AllActivityData.m_WishInfo.m_HasSerialize == false
            || AllActivityData.m_BlessInfo.m_HasSerialize == false)
        {
            yield return null;
        }
        SetFreeGiftInfo();
        SetWishInfo();
        SetBlessInfo();
        // ReadyShow is set only after all three panels have been filled.
        this.ReadyShow = true;
    }

    void SetFreeGiftInfo()
    {
        // Nothing happens while the activity is closed, so the slots stay hidden. After
        // OnGetGiftSuc calls this again, each slot is reloaded with its gift's current state.
        if (AllActivityData.m_FreeGiftInfo != null && AllActivityData.m_FreeGiftInfo.m_ActivityOpen == true)
        {
            for (int i = 0; i < AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                m_GiftGroup[i].gameObject.SetActive(true);
                m_GiftGroup[i].SetFreeGift(AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex[i]);
            }
        }
    }

    void SetWishInfo()
    {
        if (AllActivityData.m_WishInfo != null && AllActivityData.m_WishInfo.m_ActivityOpen == true)
        {
            m_WishCount.text = SystemTips.GetTipsContent("Festival_WishCount", new string[] { "", AllActivityData.m_WishInfo.m_WishCount.ToString() });
            // Wishing is allowed only with a positive count. With a count of 0 the button is
            // disabled.
            if (AllActivityData.m_WishInfo.m_WishCount > 0)
            {
                m_WishBtn.isEnabled = true;
            }
            else
            {
                m_WishBtn.isEnabled = false;
            }
            m_WishItemList.InitItemList(AllActivityData.m_WishInfo.m_WishItemList, AllActivityData.m_WishInfo.m_WishMoney, AllActivityData.m_WishInfo.m_MysteriousGift);
        }
        else
        {
            // A missing or closed wish activity always leaves the button disabled.
            m_WishBtn.isEnabled = false;
        }
    }

    void SetBlessInfo()
    {
        // When the bless activity is closed, nothing here runs and the labels and buttons keep
        // their previous state.
        if (AllActivityData.m_BlessInfo != null && AllActivityData.m_BlessInfo.m_ActivityOpen == true)
        {
            m_BeBlessed.text = SystemTips.GetTipsContent("Festival_BeBlessed", new string[] { "", AllActivityData.m_BlessInfo.m_BeBlessed.ToString() });
            m_BlessList.InitBlessList();
            // m_ActivityOpen is true inside this branch, so both buttons end up enabled.
            m_GetBlessRewardBtn.isEnabled = AllActivityData.m_BlessInfo.m_ActivityOpen;
            m_BlessFriendBtn.isEnabled = AllActivityData.m_BlessInfo.m_ActivityOpen;
        }
    }

    void OnClickCloseBtn()
    {
        // Closing leaves the building through the current scene's WorldScene, passing this
        // window's UIID. If there is no scene or no WorldScene, nothing happens.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.LeaveBuilding(UIID);
            }
        }
    }

    void OnClickFreeGiftBtn(GameObject go)
    {
        if (go != null)
        {
            // The clicked object must carry a FestivalUI_FreeGiftType, and that slot's stored
            // index is sent as the gift index.
            FestivalUI_FreeGiftType freeType = go.GetComponent<FestivalUI_FreeGiftType>();
            if (freeType != null)
            {
                GameMsg_C2S_GetFestivalGift msg = new GameMsg_C2S_GetFestivalGift();
                msg.m_Index = freeType.FreeGiftType;
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    void OnClickWishBtn()
    {
        // A confirmation showing the wish card count comes first, and DoWish is passed as its
        // confirm callback.
        string content = SystemTips.GetTipsContent("Festival_WishCard",new string[]{"",AllActivityData.m_WishInfo.m_WishCard.ToString()});
        TipsBoxMgr.ShowYesNoTipsBox(content, DoWish);
    }

    void DoWish()
    {
        GameMsg_C2S_FestivalWish GameMsg = new GameMsg_C2S_FestivalWish();
        NetworkMgr.SendMsg(GameMsg);
    }

    void OnClickBlessBtn()
    {
        m_BlessFriend.gameObject.SetActive(true);
        m_BlessFriend.SetFriendInfo();
    }

    void OnClickBlessRewardBtn()
    {
        m_BlessReward.gameObject.SetActive(true);
        m_BlessReward.SetRewardInfo();
    }

    void OnGetGiftSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalGiftSuc receive = (GameMsg_S2C_GetFestivalGiftSuc)msg;
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.FestivalFreeGift;
        param.m_str = string.Empty;
        // The gold amount is cast to uint for AddMoney. The free gift slots are refreshed after
        // the reward window opens.
        param.AddMoney(Money_Type.GoldCoin, (uint)receive.m_GiftMoney);
        param.m_rewards = receive.m_GiftList;
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
        SetFreeGiftInfo();
    }

    void OnGetGiftFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalGiftFail receive = (GameMsg_S2C_GetFestivalGiftFail)msg;
        // The tip key ends in the error type, so error type 2 gives "Festival_FreeGift_Error_2".
        string content = SystemTips.GetTipsContent("Festival_FreeGift_Error_" + receive.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
    }

    void OnWishSuc(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishSuc receive = (GameMsg_S2C_FestivalWishSuc)msg;
        // The wish panel is refreshed from AllActivityData before the reward window opens.
        SetWishInfo();
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.FestivalWish;
        param.m_str = string.Empty;
        param.AddMoney(Money_Type.GoldCoin, (uint)receive.m_GiftMoney);
        param.m_rewards = receive.m_GiftList;
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }

    void OnWishFail(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishFail receive = (GameMsg_S2C_FestivalWishFail)msg;
        string content = SystemTips.GetTipsContent("Festival_Wish_Error_" + receive.m_ErrorType.ToString());
        // Error type 3 offers a Buy button that opens the mall cart for item 31024u. Every other
        // error only shows an OK box.
        if (receive.m_ErrorType == 3)
        {
            TipsBoxMgr.ShowYesNoTipsBox(content,SystemTips.GetTipsContent("All_Buy"),OnGotoMallCart,31024u);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    void OnGetBlessRewardSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("Festival_BlessReward_Suc");
        TipsBoxMgr.ShowOKTipsBox(content);
        // The reward panel is refreshed only while it is open.
        if (m_BlessReward.gameObject.activeSelf == true)
        {
            m_BlessReward.SetRewardInfo();
        }
    }

    void OnGetBlessRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalBlessRewardFail receive = (GameMsg_S2C_GetFestivalBlessRewardFail)msg;
        string content = SystemTips.GetTipsContent("Festival_BlessReward_Error_" + receive.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(content);
    }

    void OnGetBlessFriendSuc(GameMsgBase msg)
    {
        m_BlessWord.gameObject.SetActive(false);
    }

    void OnGetBlessFriendFail(GameMsgBase msg)
    {
        GameMsg_S2C_BlessFriendFail receive = (GameMsg_S2C_BlessFriendFail)msg;
        string content = SystemTips.GetTipsContent("Festival_BlessFriend_Error_" + receive.m_ErrorType.ToString());
        // Error type 4 offers a Buy button for item 31025u. Other errors show an OK box.
        if (receive.m_ErrorType == 4)
        {
            TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31025u);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    void OnGetBlessFromFriend(GameMsgBase msg)
    {
        // The blessed count is re-read from AllActivityData, and the bless list is refreshed.
        m_BeBlessed.text = SystemTips.GetTipsContent("Festival_BeBlessed",new string[]{"",AllActivityData.m_BlessInfo.m_BeBlessed.ToString()});
        m_BlessList.RefreshList();
    }

    void OnGotoMallCart(object idObj)
    {
        // idObj is the uint passed to ShowYesNoTipsBox above, and the unboxing cast requires
        // exactly that type.
        uint item_id = (uint)idObj;

        CartControl.CartType param_type = CartControl.CartType.ctGift;
        List<uint> p_list = new List<uint>();
        p_list.Add(item_id);
        CartControl.CallMallCart(param_type, p_list);
    }
}
