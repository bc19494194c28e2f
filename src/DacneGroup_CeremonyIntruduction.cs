/*
 * Shows the self-introduction panel for the ceremony. InitIntruduction sets the background
 * texture, the main player's role name, the saved introduction and a character counter, and
 * renders the main player through a UI camera. HideIntruduction undoes that camera and its layer
 * change, clears the background and deactivates the panel. Saving copies the typed text into
 * DanceGroupCeremonyData and sends it to the server. Submitting the input replaces its text with
 * the chat-deny filtered version.
 */
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Loader;

public class DacneGroup_CeremonyIntruduction : MonoBehaviour 
{
	[SerializeField]
	private UILabel			m_LabelRoleName;
	
	[SerializeField]
	private UILabel			m_LabelWordCount;

	[SerializeField]
	private UIInput			m_InputIntruduction;

	[SerializeField]
	private UITexture		m_TexBackground;


	[SerializeField]
	private Camera			m_Camera;

	[SerializeField]
	private Transform		m_TransShowRectTL;

	[SerializeField]
	private Transform		m_TransShowRectBR;

	[SerializeField]
	private PlayerScrutinizeControl		m_ScrutinizeCtrl;

	private PlayerBase	m_ShowPlayer;

	/// <summary>
	/// Only used as the counter's denominator; nothing here limits input. The numerator is
	/// curCharCount halved with integer division, so 41 counted characters display as 20/150.
	/// </summary>
	private int m_nMaxWordCount = 150;


	// 初始化自我简介界面
	public void InitIntruduction(string texName)
	{
		Texture texBG = UIWndLoader.GetTexture(texName);
		if (texBG != null)
		{
			m_TexBackground.mainTexture = texBG;
		}

		else
		{
			Debug.LogError("Texture not Exsit. Texture Name : " + texName);
		}

		// 当前主角信息
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null && mainPlayer.RoleAttr != null)
		{
			m_LabelRoleName.text = mainPlayer.RoleAttr.RoleName;
		}

		// 当前简介
		m_InputIntruduction.text = DanceGroupCeremonyData.m_strMyIntruduction;

		// 输入文字数量同样是2倍
		m_LabelWordCount.text = m_InputIntruduction.curCharCount / 2 + "/" + m_nMaxWordCount.ToString();

		// 角色显示
		if (mainPlayer != null)
		{
			m_ShowPlayer = mainPlayer;

			// Renders the player inside the screen area spanned by the two corner transforms, on
			// the Player_UI layer. HideIntruduction must later destroy this camera and move the
			// player back to the Player layer.
			m_ShowPlayer.CreateUIRoleCamera(m_TransShowRectTL.position, m_TransShowRectBR.position, m_Camera, GameLayer.Player_UI);

			m_ScrutinizeCtrl.TargetPlayer = m_ShowPlayer;
		}
	}


	// 隐藏界面
	public void HideIntruduction()
	{		
		if (m_ShowPlayer != null)
		{
			m_ShowPlayer.DestroyUIRoleCamera();
			// Reverses the layer switch made when the UI role camera was created, so the shared
			// main player renders on the normal Player layer again.
			m_ShowPlayer.ChangeCurrentLayer(GameLayer.Player, GameLayer.Player_UI);
			m_ShowPlayer = null;
		}

		// 释放显示背景图
		m_TexBackground.mainTexture = null;
		
		gameObject.SetActive(false);
	}


	/// <summary>
	/// The counter is recomputed every frame, but only while the input has focus.
	/// </summary>
	void Update()
	{
		// 输入的文字需要实时更新数量
		if (m_InputIntruduction.selected)
		{
			// 输入文字数量同样是2倍
			m_LabelWordCount.text = m_InputIntruduction.curCharCount / 2 + "/" + m_nMaxWordCount.ToString();
		}
	}
	
	#region 点击事件相关

	// 点击保存按钮
	private void OnClickSaveBtn()
	{
		// The local copy is updated at once rather than after a server reply, so reopening the
		// panel shows the new text straight away.
		DanceGroupCeremonyData.m_strMyIntruduction = m_InputIntruduction.text;
		NetworkMgr.SendMsg(new GameMsg_C2S_SaveCeremonyIntruduction() { m_strIntruduction = m_InputIntruduction.text });
	}

	private void OnClickCancelBtn()
	{
		HideIntruduction();
	}

	private void OnSubmit(string text)
	{
		// The filtered text is what a later save stores and sends.
		m_InputIntruduction.text = CChatDenyMgr.FilterChatDeny(text);
	}

	#endregion
}
