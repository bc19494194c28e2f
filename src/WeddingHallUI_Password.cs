/*
 * Password prompt for a locked wedding room: InitPwd stores the room id and clears the input, and
 * confirm either shows a tip for Chinese characters or hands the id and typed text to the wedding
 * panel.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using UnityEngine;


public class WeddingHallUI_Password : MonoBehaviour {
    [SerializeField]
    private WeddingHallUI_Wedding   m_Wedding;
    [SerializeField]
    private UIInput                 m_InputPwd;
    private uint                    m_RoomId;

    public void InitPwd(uint roomId) {
        m_RoomId    = roomId;
        m_InputPwd.text = string.Empty;
    }

    private void OnClickConfirmBtn() {
        // Rejected input leaves the panel open with its text intact.
        if (CommonFunc.HasChinese(m_InputPwd.text)) {
            string tipsStr = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
        } else {
            m_Wedding.RequestEnterRoom(m_RoomId, m_InputPwd.text);
            gameObject.SetActive(false);
        }
    }

    private void OnClickCancelBtn() {
        gameObject.SetActive(false);
    }
}
