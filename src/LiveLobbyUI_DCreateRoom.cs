/*
 * Collects the players or the free text for a forced live room and sends a create request with the
 * lobby's current mode. In the Other mode the request carries the text and zeroed player IDs. In
 * any other mode the input boxes are read as numeric IDs, and the DanceGroup mode refuses a
 * request whose IDs are all empty. A sent request closes and clears the form, while invalid IDs
 * show a tip and leave the form open. A failed create is reported back through the lobby
 * controller.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

/*********************
 * 
 * 创建强制房间UI
 * 
 * *********************/
public class LiveLobbyUI_DCreateRoom : MonoBehaviour
{
    [SerializeField]
    private LiveLobbyUI_Ctrl m_lobbyCtrl;
    /// <summary>
    /// There is one box per player slot. Each box's ID is written to the same index of the
    /// request's mPlayerID, so that array must be at least this long.
    /// </summary>
    [SerializeField]
    private UIInput[] mPersonlInput;//个人
    [SerializeField]
    private UIInput mOtherInput;//自定义

    //发送-创建房间
    void OnConfirmClick()
    {
        GameMsg_C2S_CreateLiveRoom requestMsg = new GameMsg_C2S_CreateLiveRoom();
        requestMsg.mLiveMode = (byte)m_lobbyCtrl.Mode;
        requestMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        if (m_lobbyCtrl.Mode == CreateRoomType.Other)
        {
            string text = mOtherInput.text;
            // When the text is null, no request is sent, but the form still closes at the end.
            if (text != null)
            {
                requestMsg.m_strOtherContent = mOtherInput.text;
                for (int i = 0; i < requestMsg.mPlayerID.Length; i++)
                {
                    requestMsg.mPlayerID[i] = 0;
                }
                NetworkMgr.SendMsg(requestMsg);
            } 
        }
        else
        {
            uint[] roleId = new uint[mPersonlInput.Length];
            // The parsed IDs fill roleId in box order.
            if (CheckInput(ref roleId))
            {
                uint roleSum = 0;
                for (int i = 0; i < roleId.Length; ++i)
                {
                    requestMsg.mPlayerID[i] = roleId[i];
                    // The sum is used only to tell whether every box was empty.
                    roleSum += roleId[i];
                }
                requestMsg.m_strOtherContent = string.Empty;
                if (m_lobbyCtrl != null)
                {
                    if (m_lobbyCtrl.Mode == CreateRoomType.DanceGroup)
                    {
                        // If every box is blank, every ID is 0 and the sum is 0, so the tip is
                        // shown and the form stays open.
                        if (roleSum == 0)
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveMode_DanceGroupEmpty"), null);
                            return;
                        }
                    }
                    NetworkMgr.SendMsg(requestMsg);
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_InputInValidID"), null);
                return;
            }
        }
        OnCancelClick();
    }

    //检查填写的输入框
    bool CheckInput(ref uint[] roleId)
    {
        // An empty box becomes ID 0. The first box that fails int.TryParse makes the whole check
        // fail, and the boxes before it keep their values. For example, "12", "" and "ab" give 12,
        // 0 and then false.
        for (int i = 0; i < mPersonlInput.Length; ++i)
        {
            string input = mPersonlInput[i].text;
            int number = 0;
            if (input == string.Empty)
            {
                roleId[i] = 0;
            }
            else
            {
                if (int.TryParse(input, out number))
                    roleId[i] = (uint)number;
                else
                    return false;
            }
        }
        return true;
    }
    //清空数据
    public void ClearAll()
    {
        for (int i = 0; i < mPersonlInput.Length; ++i)
        {
            mPersonlInput[i].text = string.Empty;
        }
        mOtherInput.text = string.Empty;
    }

    //关闭
    void OnCancelClick()
    {
        // The form is hidden first and then cleared, so it opens empty next time.
        this.gameObject.SetActive(false);
        ClearAll();
    }
}
