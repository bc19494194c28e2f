/*
 * A UI window that, when shown, runs the match's InitMatch sequence and then sets ReadyShow; on
 * hide it calls the match's OnHideMatch before hiding the base window.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;

public class COsuControl : UIWnd {
	[SerializeField]
	CMatchBase m_MatchBase;

	public override UIFlag UIID {
		get { return UIFlag.ui_osu; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		IEnumerator itor = m_MatchBase.InitMatch();

		// Stepping the enumerator by hand waits exactly one frame per step, whatever value that
		// step yields.
		while ( itor.MoveNext() )
			yield return null;

		ReadyShow = true;
	}

	public override void OnHideWnd()
	{
        m_MatchBase.OnHideMatch();
		base.OnHideWnd();
	}
}
