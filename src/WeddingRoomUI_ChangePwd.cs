/*
 * Runs the room password dialog: PrepareReset fills the input with the stored password, and
 * confirming closes the dialog.
 */
using UnityEngine;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class WeddingRoomUI_ChangePwd : MonoBehaviour
{
    [SerializeField]
    private WeddingRoomUI_Control m_Control = null;

    [SerializeField]
    private UIInput m_RoomPwd = null;

    void OnConfirmClick()
    {
        // Text containing Chinese characters is refused with a tip, and the dialog stays open.
        // Otherwise a change is requested only if the text differs from the stored password, so
        // confirming unchanged text just closes the dialog.
        if (!CommonFunc.HasChinese(m_RoomPwd.text)) //不能含有汉字
        {
            if (!m_RoomPwd.text.Equals(MyWeddingRoomData.m_WeddingRoomPwd))
            {
                m_Control.RequestChangePwd(m_RoomPwd.text);
            }
            gameObject.SetActive(false);
        }
        else
        {
            string strMsg = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(strMsg, null);
        }
    }

    void OnCancelClick()
    {
        gameObject.SetActive(false);
    }

    public void PrepareReset()
    {
        m_RoomPwd.text = MyWeddingRoomData.m_WeddingRoomPwd;
    }
}
