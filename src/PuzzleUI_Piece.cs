/*
 * Shows one puzzle piece over the picture. OpenPiece removes its press highlight and starts a fade
 * that Update runs down to zero alpha, then hides the piece. InitPiece restores full alpha and
 * cancels any fade, so a reused piece is reset there.
 */
using System;

using UnityEngine;

public class PuzzleUI_Piece : MonoBehaviour
{
	[SerializeField]
	private int m_index;

	[SerializeField]
	private UISprite m_Background = null;

	[SerializeField]
	private TweenAlpha m_CanPress = null;

	private bool m_Disappear = false;

	public int Index
	{
		get
		{
			return m_index;
		}
	}

	public void InitPiece(bool show)
	{
		m_Disappear = false;

		Color color = m_Background.color;
		color.a = 1.0f;
		m_Background.color = color;

		gameObject.SetActive(show);
	}

	public void SetPressEffect(bool show)
	{
		// A piece that is fading keeps its highlight off even if the owner asks to show it.
		if (m_Disappear == false)
		{
			m_CanPress.enabled = show;
			m_CanPress.gameObject.SetActive(show);
		}
	}

	public void OpenPiece()
	{
		m_Disappear = true;
		m_CanPress.enabled = false;
		m_CanPress.gameObject.SetActive(false);
	}

	void Update()
	{
		if (m_Disappear == false)
		{
			return;
		}

		bool bFinish = false;

		Color color = m_Background.color;
		// Alpha drops by one per second of frame time, so a fully opaque piece disappears in about
		// one second.
		color.a -= Time.deltaTime;

		if (color.a <= 0.0f)
		{
			color.a = 0.0f;
			bFinish = true;

			m_Disappear = false;
		}

		m_Background.color = color;

		if (bFinish == true)
		{
			gameObject.SetActive(false);
		}
	}
}
