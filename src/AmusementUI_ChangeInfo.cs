/*
 * Edits the current room's name and password, starting from the values in AmusementData, and sends
 * them through the room UI control.
 */
using UnityEngine;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

public class AmusementUI_ChangeInfo : MonoBehaviour 
{
    [SerializeField] AmusementUI_Control m_Control;
    [SerializeField] UIInput m_RoomName;
    [SerializeField] UIInput m_RoomPwd;

    public void InitChangeInfo()
    {
        m_RoomName.text = AmusementData.m_RoomName;
        m_RoomPwd.text = AmusementData.m_RoomPwd;
    }

    void OnConfirmClick()
    {
        // A password flagged by CommonFunc.HasChinese is refused with a tip box, and the panel
        // stays open.
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            m_Control.RequestChangeInfo(m_RoomName.text, m_RoomPwd.text);
            gameObject.SetActive(false);
        }
        else
        {
            string strBan = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(strBan, null);
        }
    }

    void OnCancelClick()
    {
        gameObject.SetActive(false);
    }
}
