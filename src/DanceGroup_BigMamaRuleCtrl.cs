/// <summary>
/// Shows a scrollable rules panel: SetRule fills the label, rewinds the scroll and leaves it
/// hidden; closing rewinds and hides it, and while the guide runs it also broadcasts a help
/// message.
/// </summary>
public class DanceGroup_BigMamaRuleCtrl : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private UIDraggablePanel m_DragPanel;
	[UnityEngine.SerializeField]
	private UILabel m_LabelContent;
	public void SetRule(string content)
	{
		m_LabelContent.text = content;
		m_DragPanel.ResetPosition();
		base.gameObject.SetActive(false);
	}
	private void OnClickCloseBtn()
	{
		if (PrideLor.Client.Logic.DanceGroup.DanceGroupBigMamaData.m_bInGuide)
		{
			PrideLor.Client.Common.Messengers.Messenger.Broadcast("BIGMAMA_GUIDE_SHOWHELP", PrideLor.Client.Common.Messengers.MessengerMode.DONT_REQUIRE_LISTENER);
		}
		m_DragPanel.ResetPosition();
		base.gameObject.SetActive(false);
	}
}
