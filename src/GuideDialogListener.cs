/*
 * Turns each NewGuide_ShowGuideDialog message with a portrait name and text into a GuideDialogInfo
 * and opens the guide dialog window synchronously with it, listening from Start until OnDestroy.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;

public class GuideDialogListener : MonoBehaviour
{
	void Start()
	{
		// 监听展示新手引导对话框消息
		Messenger<string, string>.AddListener("NewGuide_ShowGuideDialog", ShowDialogHandler);
	}

	void OnDestroy()
	{
		Messenger<string, string>.RemoveListener("NewGuide_ShowGuideDialog", ShowDialogHandler);
	}

	// 展示对话框
	private void ShowDialogHandler(string image, string content)
	{
		GuideDialogInfo info = new GuideDialogInfo();
		info.m_strNPCImage = image;
		info.m_strNPCContent = content;

		UIMgr.ShowUISync(UIFlag.ui_guidedialog, info);
	}
}
