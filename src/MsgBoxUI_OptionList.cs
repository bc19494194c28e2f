/*
 * Shows an open/ignore popup beside a tapped message item and carries out the chosen action.
 * Refresh stores the item and aligns the popup vertically with it, clamped between two corner
 * markers; both buttons then mark the message as opened in the shared item list and hide the
 * popup. Opening dispatches on the message's UI flag: it calls a method on a target object, moves
 * to the lantern world (asking first to leave the current room), requests dance-group info, or
 * shows a window. The leave confirmation passes the current room flag back to
 * OnQuitOtherToLantern, which sends the matching quit request.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.MsgBox;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Wedding;
using UnityEngine;


public class MsgBoxUI_OptionList : MonoBehaviour
{
    [SerializeField]
    private Camera              m_ListCamera;
    [SerializeField]
    private Transform           m_TopLeftTran;
    [SerializeField]
    private Transform           m_BottonRightTran;
    [SerializeField]
    private Transform           m_OptionParentTran;

    [SerializeField]
    private GameObject          m_OptionOpenObj;
    [SerializeField]
    private GameObject          m_OptionIgnoreObj;

    [SerializeField]
    private MsgBoxUI_ItemList   m_ItemList;


    /// <summary>
    /// Item whose popup is showing; set by Refresh and read by both button handlers, which log an
    /// error and only hide the popup when it is null.
    /// </summary>
    private MsgBoxUI_Item       m_CurMsgBoxItem;


    private void Start()
    {
        // Handlers are attached once here, so Refresh can be called repeatedly without stacking
        // subscriptions.
        UIEventListener.Get(m_OptionOpenObj).onClick   += MsgBoxOpenClickEvent;
        UIEventListener.Get(m_OptionIgnoreObj).onClick += MsgBoxIgnoreClickEvent;
    }


    /// <summary>
    /// Must run before either button is clicked, since both handlers act on the item stored here.
    /// </summary>
    public void Refresh(Transform targetTran, MsgBoxUI_Item msgBoxItem)
    {
        gameObject.SetActive(true);
        m_CurMsgBoxItem = msgBoxItem;
        RefreshPosition(targetTran);
    }


    private void RefreshPosition(Transform targetTran)
    {
        // Screen points of the two corner markers give the upper and lower limits for the popup's
        // center.
        Vector3 tlPos = m_ListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 brPos = m_ListCamera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 ap   = targetTran.localPosition;
        Vector3 newP = targetTran.parent.TransformPoint(ap);
        newP.z = 0f;
        Vector3 modelView             = targetTran.position;
        modelView.z = 0f;
        Vector3 modelScreenPos        = m_ListCamera.WorldToScreenPoint(modelView);//use UI camera to get screen position
        Vector3 osModelScreenPos      = m_ListCamera.WorldToScreenPoint(newP);
        Vector3 modelOSOffsetPosition = osModelScreenPos - modelScreenPos;//offset screen position

        // Clamps so half the offset stays inside the limits: with top y 500, center 480 and offset
        // height 60, 480 + 30 exceeds 500, so the center becomes 470; the lower limit is handled
        // the same way, pushing upward.
        if ((modelScreenPos.y + modelOSOffsetPosition.y / 2f) > tlPos.y)
        {
            modelScreenPos.y = tlPos.y - modelOSOffsetPosition.y / 2f;
        }
        else if ((modelScreenPos.y - modelOSOffsetPosition.y / 2f) < brPos.y)
        {
            modelScreenPos.y = brPos.y + modelOSOffsetPosition.y / 2f;
        }

        // Only the Y of the clamped point is applied, so the popup keeps its own horizontal
        // position and depth.
        Vector3 resultPos = m_ListCamera.ScreenToWorldPoint(modelScreenPos);
        Vector3 optionPos = m_OptionParentTran.position;
        optionPos.y       = resultPos.y;
        m_OptionParentTran.position = optionPos;
    }


    private void MsgBoxOpenClickEvent(GameObject go)
    {
        if (null != m_CurMsgBoxItem)
        {
            MsgBoxInfo tMsgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
            // The message is marked as opened in the list first, whichever action follows.
            m_ItemList.RefreshItemWhenOpen(tMsgBoxInfo, tMsgBoxInfo.m_Type);
            // Messages with no UI flag call the named method on the target with the window data; a
            // missing receiver is not an error.
            if (UIFlag.none == tMsgBoxInfo.m_UIFlag && null != tMsgBoxInfo.m_Target)
            {
                tMsgBoxInfo.m_Target.SendMessage(tMsgBoxInfo.m_FunctionName, tMsgBoxInfo.m_WndData, SendMessageOptions.DontRequireReceiver);
            }
            else if (UIFlag.ui_lanternworld == tMsgBoxInfo.m_UIFlag)
            {
                // The first shown world screen in this order decides the flag and the leave
                // prompt; rooms other than the ceremony and big-mama rooms use the generic
                // leave-room tip.
                UIFlag currentWorldFlag = UIFlag.none;
                string tipsString = SystemTips.GetTipsContent("Room_LeaveRoom");
                if (MsgBoxData.IsInShow(UIFlag.ui_amusementroom))
                {
                    currentWorldFlag = UIFlag.ui_amusementroom;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_lobby))
                {
                    currentWorldFlag = UIFlag.ui_lobby;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_room))
                {
                    currentWorldFlag = UIFlag.ui_room;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_weddingroom))
                {
                    currentWorldFlag = UIFlag.ui_weddingroom;
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_dancegroupceremonyroom))
                {
                    currentWorldFlag = UIFlag.ui_dancegroupceremonyroom;
                    tipsString = SystemTips.GetTipsContent("Ceremony_LeaveRoom");
                }
                else if (MsgBoxData.IsInShow(UIFlag.ui_dancegroupbigmama))
                {
                    currentWorldFlag = UIFlag.ui_dancegroupbigmama;
                    tipsString = SystemTips.GetTipsContent("BigMama_QuitRoom");
                }

                // From no room or from the lobby the lantern room is requested at once; elsewhere
                // the player confirms first and the room flag travels as the yes data.
                if (UIFlag.none == currentWorldFlag || UIFlag.ui_lobby == currentWorldFlag)
                {
                    LanternData.RequestCreatLanternRoom();
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(tipsString, OnQuitOtherToLantern, currentWorldFlag, null, null);
                }
            }
            else if (UIFlag.ui_catwalkmain == tMsgBoxInfo.m_UIFlag)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup() { m_ClickPlace = 3 });
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
            }
            else
            {
                if (UIFlag.ui_reward == tMsgBoxInfo.m_UIFlag)
                {
                    // For reward windows the window data must be a RewardWndParam; its animation
                    // is turned off before the window is shown.
                    RewardWndParam tRewardParam = (RewardWndParam)tMsgBoxInfo.m_WndData;
                    tRewardParam.m_PlayAni      = false;
                }
                UIMgr.ShowUISync(tMsgBoxInfo.m_UIFlag, tMsgBoxInfo.m_WndData, UIFlag.ui_msgbox);
            }
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxOpenClickEvent function can not be null.");
        }
        // The popup hides after every click, including the null-item case.
        gameObject.SetActive(false);
    }


    private void MsgBoxIgnoreClickEvent(GameObject go)
    {
        if (null != m_CurMsgBoxItem)
        {
            MsgBoxInfo tMsgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
            m_ItemList.RefreshItemWhenOpen(tMsgBoxInfo, tMsgBoxInfo.m_Type);
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxIgnoreClickEvent function can not be null.");
        }
        gameObject.SetActive(false);
    }


    private void OnBlockClickEvent()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Runs when the player confirms leaving a room for the lantern world; yesData must be the
    /// boxed UIFlag given to ShowYesNoTipsBox, and a flag with no branch here sends nothing.
    /// </summary>
    private void OnQuitOtherToLantern(object yesData)
    {
        UIFlag callBackStage = (UIFlag)yesData;
        if (UIFlag.ui_amusementroom == callBackStage)
        {
            // In the amusement room, catwalk mode clears the backstage room flag and quits toward
            // the backstage; otherwise it quits toward the lantern hall.
            if (AmusementData.m_isCatWalk)
            {
                InstanceBase<CatWalkBackStageData>.Instance.HasRoom = false;
                NetworkMgr.SendMsg(new GameMsg_C2S_GroupAmuse_QuitRoom() { m_nQuitTo = RoomQuitTo.CatWalkBackStage });
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_QuitAmusementRoom() { m_HallId = RoomQuitToOther.Lantern });
            }
        }
        else if (UIFlag.ui_room == callBackStage)
        {
            // Only normal and fairy room types send a quit request; any other type does nothing.
            if (CreateRoomType.Normal == RoomData.RoomType)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_QuitRoom() { m_nQuitTo = 2 });
            }
            else if (CreateRoomType.Fairy == RoomData.RoomType)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_NewQuitRoom() { m_nQuitTo = 2 });
            }
        }
        else if (UIFlag.ui_weddingroom == callBackStage)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_QuitWeddingRoom() { m_HallId = EWeddingRoomQuitTo.QuitTo_LanternWorld });
        }
        else if (UIFlag.ui_dancegroupceremonyroom == callBackStage)
        {
            // A fake ceremony room quits through a local coroutine instead of a server request.
            if (DanceGroupCeremonyData.IsFakeRoom)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom((byte)ECeremonyRoomOperation.Left, 0u, ECeremonyRoomQuitTo.QuitTo_LanternWorld));
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestQuitCeremony() { m_QuitTo = ECeremonyRoomQuitTo.QuitTo_LanternWorld });
            }
        }
        else if (UIFlag.ui_dancegroup_fairy == callBackStage)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_NewQuitRoom() { m_nQuitTo = 2 });
        }
        else if (UIFlag.ui_dancegroupbigmama == callBackStage)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_lanternworld, false));
        }
    }


}
