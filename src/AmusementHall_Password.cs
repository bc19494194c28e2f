/*
 * Asks for the password of a locked room and forwards it with the room ID stored by InitPwd, so
 * InitPwd must run before the player confirms.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Amusement;

public class AmusementHall_Password : MonoBehaviour {
    [SerializeField] AmusementHall_Control m_Control;
    [SerializeField] UIInput m_InputPwd;
    uint m_RoomId;

    public void InitPwd (uint roomId) {
		m_RoomId = roomId;
		m_InputPwd.text = string.Empty;
	}

    void OnClickConfirmBtn()
    {
        // Text that CommonFunc.HasChinese flags is refused with a tip box, and the panel stays
        // open for another try.
        if (!CommonFunc.HasChinese(m_InputPwd.text))
        {
            m_Control.RequestEnterRoom(m_RoomId, m_InputPwd.text);
            gameObject.SetActive(false);
        }
        else
        {
            string strBan = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(strBan, null);
        }
    }
    void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
