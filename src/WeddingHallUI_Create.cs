/*
 * Drives the room creation panel: InitCreate clears the password, defaults the type to 1 and fills
 * the type list; clicking a type item stores its type and shows its room name; confirm passes
 * type, shown name and password to m_Wedding.RequestCreateRoom.
 */
using UnityEngine;

public class WeddingHallUI_Create : MonoBehaviour
{
	[SerializeField]
	private WeddingHallUI_Wedding m_Wedding;
	[SerializeField]
	private WeddingHallUI_WeddingTypeList m_TypeList;
	[SerializeField]
	private UILabel m_RoomName;
	[SerializeField]
	private UIInput m_InputPwd;

	public byte m_ChoosedType;
	public void InitCreate()
	{
		m_InputPwd.text = string.Empty;
		m_ChoosedType = 1;

		m_TypeList.InitRoomTypeList();
	}

	private void OnClickRoomType(GameObject go)
	{
		if (go != null)
		{
			WeddingHallUI_WeddingTypeItem item = go.GetComponent<WeddingHallUI_WeddingTypeItem>();
			if (item != null)
			{
				m_ChoosedType = item.m_RoomType;
				m_RoomName.text = item.m_RoomInfo.m_strRoomName;
			}
		}
	}

	private void OnClickConfirmBtn()
	{
		m_Wedding.RequestCreateRoom(m_ChoosedType, m_RoomName.text, m_InputPwd.text);
	}

	private void OnClickCancelBtn()
	{
		m_TypeList.ClearRoomTypeList();
		gameObject.SetActive(false);
	}
}
