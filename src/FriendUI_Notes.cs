/*
 * Edits the note on the friend currently selected in the option list. OK sends a
 * GameMsg_C2S_ReworkFriendNotes only when the text differs from the stored note. In every case it
 * then writes the text onto the friend, asks the controller object to run InitList for the friend
 * list, and hides the panel. Close and Cancel only hide the panel.
 */
using UnityEngine;
using PrideLor.Client.Network;

using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
public class FriendUI_Notes : MonoBehaviour 
{
	[SerializeField]
	private UIInput	FriendNotes;
	[SerializeField]
	private FriendUI_OptionList friendUI_OptionList;
	[SerializeField]
	private GameObject friendUI_Ctrl;
	
	
	public void setActiveTrue()
	{
		gameObject.SetActive (true);
	}
	
	public void setActiveFalse()
	{
		
		gameObject.SetActive (false);
	}
	
	//给备注一个初始值，opentype0打开方式为 insert，那备注的文本框为空
	//opentype1打开方式为Update 备注文本框带有 初始值
	public void setInputDefaltText(string text)
	{
		FriendNotes.text = text;
	}

	
	private void OnBtnCloseClickEvent()
	{
		gameObject.SetActive (false);
	}
	//在备注部分点击ok按钮的事件
	private void OnOKClickEvent()
	{
		
		GameMsg_C2S_ReworkFriendNotes notesInfo= new GameMsg_C2S_ReworkFriendNotes();
		
		// Any exception, such as one from a null selected friend, shows the input-error tips box
		// and logs it. The panel then stays open and the note is left unchanged.
		try{
			//如果修改前后的备注不相同，发送修改备注的请求
			if (FriendNotes.text != friendUI_OptionList.m_CurSelFriend.m_strNotes)
			{
				notesInfo.m_strNotes = FriendNotes.text ;
				notesInfo.m_nSelectRoleID = friendUI_OptionList.m_CurSelFriend.m_nRoleID;
				NetworkMgr.SendMsg(notesInfo);
				
			
			}
			//保存好心的备注名
			friendUI_OptionList.m_CurSelFriend.m_strNotes = FriendNotes.text;
			//重新载入我的好友列表
			friendUI_Ctrl.SendMessage("InitList", FriendType.FriendList, SendMessageOptions.DontRequireReceiver);
			
			//关闭备注页面
			setActiveFalse();   
		}
		catch(System.Exception ex)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Input Error"), null/*btnClickCB*/);
			Debug.LogError("Find player ID is Error! Becaus: " + ex.ToString());
			
		}
		
		
	}
	//取消
	private void OnBtnCancelClickEvent()
	{
		gameObject.SetActive (false);
	}
	
}
