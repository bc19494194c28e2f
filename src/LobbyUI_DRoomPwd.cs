/*
 * Collects a room password and sends the enter-room request for the room chosen through Prepare,
 * which must be called first to set the room id and type.
 */
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;

public class LobbyUI_DRoomPwd : MonoBehaviour
{
	[SerializeField] LobbyUI_Ctrl m_LobbyMgr;

	[SerializeField] UILabel m_RoomPwd;

	uint m_nRoomID;

	LobbyRoomType m_RoomType;

	void OnConfirmClick()
	{
        // A password containing Chinese characters is rejected with a tip and the prompt stays
        // open. Otherwise the request matching the room type is sent; any other type sends nothing
        // but still clears and closes the prompt.
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
		{
            if (m_RoomType == LobbyRoomType.NormalRoom)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_EnterRoom()
                {
                    m_bAudience = m_LobbyMgr.IsSpectator,
                    m_nRoomID = m_nRoomID,
                    m_strRoomPwd = m_RoomPwd.text
                });
            }
            else if (m_RoomType == LobbyRoomType.LanternRoom)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_EnterLanternRoom()
                {
                    m_bAudience = m_LobbyMgr.IsSpectator,
                    m_nRoomID = m_nRoomID,
                    m_strRoomPwd = m_RoomPwd.text
                });
            }

            m_nRoomID = 0;
			m_RoomPwd.text = string.Empty;
			gameObject.SetActive(false);
		}
        else
        {
            string strTips = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
	}

	void OnCancelClick()
	{
		// Cancel keeps the typed text, so it is still there the next time the prompt opens.
		m_nRoomID = 0;
		gameObject.SetActive(false);
	}

	public void Prepare(uint nRoomID, LobbyRoomType roomType)
	{
		m_nRoomID = nRoomID;
        m_RoomType = roomType;
    }
}
