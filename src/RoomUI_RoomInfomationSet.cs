/*
 * Handles the room settings panel, where the room name and password can be changed. PrepareReset
 * fills the inputs from RoomData; on confirm, a password with Chinese characters is rejected with
 * a tip and the panel stays open. Otherwise a change request is sent only if the name or password
 * differs from RoomData, and the panel closes.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class RoomUI_RoomInfomationSet : MonoBehaviour
{
    [SerializeField]
    private UIInput m_RoomName;
    [SerializeField]
    private UIInput m_RoomPwd;

    void OnConfirmClick()
    {
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            if (m_RoomName.text != RoomData.RoomName || m_RoomPwd.text != RoomData.RoomPwd)
            { 
                NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoomInfo {
                    m_strRoomName = m_RoomName.text,
                    m_strRoomPwd = m_RoomPwd.text
                });
            }
     
            // The panel also closes when nothing changed and no message was sent.
            this.gameObject.SetActive(false);
        }
        else
        {
            string szText = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(szText, null);
        }
    }

    void OnCancelClick()
    {
        this.gameObject.SetActive(false);
    }

    public void PrepareReset()
    {
        m_RoomName.text = RoomData.RoomName;
        m_RoomPwd.text = RoomData.RoomPwd;
    }
}
