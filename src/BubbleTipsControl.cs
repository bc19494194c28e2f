/*
 * Shows one reusable tip bubble in response to messenger broadcasts. A show message carrying
 * bubble info moves the bubble under the given node, places its start and end markers, sets the
 * text, then sends an event to its PlayMaker FSM. A hide message moves it back under this object
 * and resets it. Listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

public class BubbleTipsControl : MonoBehaviour
{
	[SerializeField]
	private Transform m_BubbleTips = null;
	[SerializeField]
	private PlayMakerFSM m_BubbleFSM = null;
	[SerializeField]
	private Transform m_BubbleBegin = null;
	[SerializeField]
	private Transform m_BubbleEnd = null;
	[SerializeField]
	private UILabel m_BubbleText = null;

	void Awake()
	{
		GlobalFunc.SetFont(this.gameObject);
		m_BubbleTips.gameObject.SetActive (false);
		Messenger<object>.AddListener ("BUBBLETIPS_SHOW", OnShow);
		Messenger.AddListener ("BUBBLETIPS_HIDE", Dettach);
	}

	void OnDestroy()
	{
		Messenger<object>.RemoveListener ("BUBBLETIPS_SHOW", OnShow);
		Messenger.RemoveListener ("BUBBLETIPS_HIDE", Dettach);
	}

	/// <summary>
	/// Payloads that are not Info_Bubble are ignored with no log.
	/// </summary>
	private void OnShow(object obj)
	{
		Info_Bubble bubbleInfo = obj as Info_Bubble;
		if (bubbleInfo != null) {
			Attach(bubbleInfo.mParentNode,bubbleInfo.mBubbleLocal, 
				bubbleInfo.mBubblePos,bubbleInfo.mStrTips);
		}
	}

	private void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, 
		string strTips)
	{
		m_BubbleTips.gameObject.SetActive(true);
		m_BubbleTips.parent = parentNode;
		m_BubbleTips.localPosition = bubbleLocal;
		m_BubbleTips.localScale = Vector3.one;
		// End marker offset by position: UNKNOWN gives (-70, 90), BL gives (-70, -90), TR gives
		// (70, 90), and any other value gives (70, -90).
		float mX = BubblePos.UNKNOWN == bubblePos || BubblePos.BL == bubblePos ? -70.0f : 70.0f;
		float mZ = BubblePos.UNKNOWN == bubblePos || BubblePos.TR == bubblePos ? 90.0f : -90.0f;
		m_BubbleBegin.localPosition = Vector3.zero;
		m_BubbleEnd.localPosition = new Vector3(mX,mZ,0.0f);
		m_BubbleText.text = strTips;
		m_BubbleFSM.SendEvent("movepaopao");
	}
	
	private void Dettach()
	{
		// A hide is a no-op while the bubble is already under this object, including before any
		// show, since Awake hid it there.
		if (m_BubbleTips.parent != transform) {
			m_BubbleTips.parent = transform;
			m_BubbleTips.localPosition = Vector3.zero;
			m_BubbleBegin.localPosition = Vector3.zero;
			m_BubbleEnd.localPosition = Vector3.zero;
			m_BubbleText.text = string.Empty;
			m_BubbleTips.gameObject.SetActive(false);
		}
	}
}
