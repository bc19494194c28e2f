/*
 * Fills one storey button in a list page with its number and an icon loaded from an atlas named in
 * the storey info. When the item is hidden, it resets its fields, unchecks itself if needed and
 * releases that atlas. A click asks the owning controller for the storey's details.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using System.Collections;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeStoreyItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_LabelIndex;

	[SerializeField]
	private UISprite m_SpriteIcon;

	[SerializeField]
	private UICheckboxExtern m_Checkbox;

	private DanceGroup_ChallengeStorey m_Control;

	/// <summary>
	/// Storey number shown. 0 means empty, and clicks are then ignored.
	/// </summary>
	private int m_nCurIndex;

	private string m_strAtlasName = string.Empty;

	public override void OnHideItem()
	{
		base.OnHideItem();
		ClearStorey();
	}

	public IEnumerator UpdateStorey(ChallengeStoreyBaseInfo storeyInfo, Transform rootTrans, DanceGroup_ChallengeStorey control)
	{
		if (storeyInfo != null)
		{
			m_Control = control;
			m_nCurIndex = storeyInfo.m_nStoreyIndex;
			m_LabelIndex.text = m_nCurIndex.ToString();
			// Setting the radio root groups this box with the other items on the same page.
			m_Checkbox.radioButtonRoot = rootTrans;
			if (m_nCurIndex == control.m_nChoosedIndex)
			{
				m_Checkbox.CheckedInstantly = true;
				// The selected storey checks itself and requests its details. Repeat requests are
				// dropped by the controller.
				OnClickStoreyBtn();
			}
			// Saved before the async load, so hiding mid-load still releases this atlas.
			m_strAtlasName = storeyInfo.m_strStoreyAtlasName;
			IEnumerator enumerator = UIAtlasLoader.LoadUIAtlasAsync(storeyInfo.m_strStoreyAtlasName);
			while (enumerator.MoveNext())
			{
				yield return null;
			}
			UIAtlas uIAtlas = UIAtlasLoader.GetUIAtlas(storeyInfo.m_strStoreyAtlasName) as UIAtlas;
			if (uIAtlas != null)
			{
				m_SpriteIcon.atlas = uIAtlas;
				m_SpriteIcon.spriteName = storeyInfo.m_strStoreyIconName;
			}
			else
			{
				Debug.LogError("Storey Atlas not Exist ! Atlas Name : " + storeyInfo.m_strStoreyAtlasName);
			}
		}
	}

	private void ClearStorey()
	{
		m_nCurIndex = 0;
		m_LabelIndex.text = string.Empty;
		m_SpriteIcon.atlas = null;
		if (m_Checkbox.isChecked)
		{
			// Only a checked box is detached and unchecked.
			m_Checkbox.radioButtonRoot = null;
			m_Checkbox.CheckedInstantly = false;
		}
		if (!string.IsNullOrEmpty(m_strAtlasName))
		{
			UIAtlasLoader.ReleaseUIAtlas(m_strAtlasName);
			m_strAtlasName = string.Empty;
		}
	}

	private void OnClickStoreyBtn()
	{
		if (!(m_Control == null) && m_nCurIndex != 0)
		{
			m_Control.RequestStoreyInfo(m_nCurIndex);
		}
	}
}
