/*
 * Guide dialog window. OnShowWnd takes a GuideDialogInfo from the window data, sets the NPC
 * portrait and text, and marks NewGuideData as having shown and currently showing a dialog. Hiding
 * the window clears the in-show flag, and OnClickNext closes the window before broadcasting
 * NewGuide_ShowGuideArrow.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;

#region 类 - GuideDialogInfo
/// <summary>
/// 引导对话框UI功能模块数据类
/// </summary>
public class GuideDialogInfo
{
	// 头像资源名称
	public string m_strNPCImage = string.Empty;
	// 对话内容
	public string m_strNPCContent = string.Empty;
}
#endregion

#region 类 - GuideDialogControl
/// <summary>
/// 引导对话框UI功能模块
/// </summary>
public class GuideDialogControl : UIWnd
{
	// 对话内容标签
	[SerializeField]
	private UILabel m_LabelContent;

	// NPC头像标签
	[SerializeField]
	private UISprite m_SpriteNPC;

	/// <summary>
	/// 窗体编号
	/// </summary>
	public override UIFlag UIID
	{
		get { return UIFlag.ui_guidedialog; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		GuideDialogInfo data = wndData.ExData as GuideDialogInfo;
		// A missing or wrongly typed ExData is logged in ShowGuideDialog and sets no flags, yet
		// the base show still runs.
		ShowGuideDialog(data);

		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// 隐藏窗口
	/// </summary>
	public override void OnHideWnd()
	{
		// 状态复原
		NewGuideData.m_InShowDialog = false;

		base.OnHideWnd();
	}

	#region Logic Functions

	private void OnClickNext()
	{
		// 关闭窗口
		UIMgr.CloseUI(this);

		// 发送消息显示引导箭头
		Messenger.Broadcast("NewGuide_ShowGuideArrow");
	}

	/// <summary>
	/// 展示对话引导
	/// </summary>
	private void ShowGuideDialog(GuideDialogInfo info)
	{
		if (info == null)
		{
			Debug.Log("Show Guide Dialog Error: info is null");
			return;
		}

		// 状态定制
		NewGuideData.m_HasShowDialog = true;
		NewGuideData.m_InShowDialog = true;

		// 判断有无精灵图集并确认头像精灵名字存在
		UIAtlas curAtlas = m_SpriteNPC.atlas;
		// A name missing from the atlas leaves the portrait from the previous showing in place
		// rather than blanking it.
		if (curAtlas != null && curAtlas.GetSprite(info.m_strNPCImage) != null)
		{
			m_SpriteNPC.spriteName = info.m_strNPCImage;
		}

		// 设置对话内容
		m_LabelContent.text = info.m_strNPCContent;
	}

	#endregion
}
#endregion
