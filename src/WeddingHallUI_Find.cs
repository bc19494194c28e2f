/*
 * Looks up a wedding room by typed id: text that uint.TryParse rejects, such as empty, negative or
 * non-numeric input, sends no request, and the panel closes either way.
 */
using UnityEngine;

using PrideLor.Client.Logic.Tips;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;

using PrideLor.Client.Data.Tips;

public class WeddingHallUI_Find : MonoBehaviour
{
	[SerializeField]
	private WeddingHallUI_Wedding m_Wedding;
	[SerializeField]
	private UIInput m_InputRoomId;

	public void InitFind()
	{
		m_InputRoomId.text = string.Empty;
	}

	private void OnClickFindBtn()
	{
		uint roomId;
		bool result = uint.TryParse(m_InputRoomId.text, out roomId);
		if (result)
		{
			m_Wedding.RequestTryEnterRoom(roomId);
		}
		gameObject.SetActive(false);
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
