/*
 * Shortcut bar that disables the button for the screen it belongs to and forwards clicks as
 * messages to m_MsgTarget.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class ShortCutBoard_Control : MonoBehaviour {

	[SerializeField]
	private UIButton m_BtnWorld;
	[SerializeField]
	private UIButton m_BtnLobby;
	[SerializeField]
	private UIButton m_BtnMall;
	[SerializeField]
	private UIFlag m_UiBelongTo;
	
	[SerializeField]
	private GameObject m_MsgTarget = null;


	// Use this for initialization
	void Start () {
		// Flags other than world, lobby and mall leave every button enabled.
		switch(m_UiBelongTo)
		{
		case UIFlag.ui_world:
			m_BtnWorld.isEnabled = false;
			break;
		case UIFlag.ui_lobby:
			m_BtnLobby.isEnabled = false;
			break;
		case UIFlag.ui_mall:
			m_BtnMall.isEnabled = false;	
			break;
		}
	}
	
	private void OnClickWorldBtn()
	{
		// DontRequireReceiver makes the message do nothing, without an error, when no component on
		// the target handles it.
		m_MsgTarget.SendMessage("ClickWorldBtn",SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnClickLobbyBtn()
	{
		m_MsgTarget.SendMessage("ClickLobbyBtn",SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnClickMallBtn()
	{
		m_MsgTarget.SendMessage("ClickMallBtn",SendMessageOptions.DontRequireReceiver);
		
	}
}
