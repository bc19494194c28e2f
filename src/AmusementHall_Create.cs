/*
 * Collects the settings for a new amusement room (name, optional password and a scene picked from
 * the type list) and passes them to the hall control when the player confirms. InitCreate must run
 * each time the panel opens because it resets every field and refills the list.
 */
using UnityEngine;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.Tips;

public class AmusementHall_Create : MonoBehaviour
{
    [SerializeField] AmusementHall_Control m_Control;
    [SerializeField] AmusementHall_TypeList m_TypeList;
    [SerializeField] UIInput m_RoomName;
    [SerializeField] UIInput m_InputPwd;
    [SerializeField] UIGridElemDock m_Dock;
    int m_SceneID;
    byte m_TitleID;

    public void InitCreate()
    {
        m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_InputPwd.text = string.Empty;
        m_SceneID = 0;
        m_TitleID = (byte)AmusementTitleData.EAmusementTitle.Room;
        m_TypeList.InitTypeList();
        m_Dock.Refresh();
    }

    void OnClickRoomType(GameObject go)
    {
        if (go != null)
        {
            AmusementHall_TypeItem item = go.GetComponent<AmusementHall_TypeItem>();
            if (item != null)
            {
                // The scene ID stays 0 from InitCreate until an item is clicked, and a click on an
                // object without a type item keeps the previous choice.
                m_SceneID = item.m_SceneID;
            }
        }
    }

    void OnClickConfirmBtn()
    {
        // The panel is left open here, and only Cancel hides it.
        m_Control.RequestCreateRoom(m_SceneID, m_TitleID, m_RoomName.text, m_InputPwd.text);
    }
    void OnClickCancelBtn()
    {
        m_TypeList.ClearTypeList();
        gameObject.SetActive(false);
    }
}
