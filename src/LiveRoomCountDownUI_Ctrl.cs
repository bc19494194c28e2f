/*
 * Counts down from a number of seconds passed in when the window is shown, and updates a label
 * each frame. When the time reaches zero it hides its own window and stops counting.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class LiveRoomCountDownUI_Ctrl : UIWnd
{
	[SerializeField]
	private UILabel m_CountDown;

	private bool isStart;
	private float mCountTimeSecond = 10f;

	void Start ()
	{
	}

	public override void OnShowWnd(WndData wndData)
	{
		// ExData is unboxed straight to float, so the caller must store a boxed float there.
		mCountTimeSecond = (float)wndData.ExData;
		StartCountDown(mCountTimeSecond);
		base.OnShowWnd(wndData);
	}

	void Update ()
	{
		if (isStart)
		{
			// The label is set before the frame time is subtracted, so the value shown lags by one
			// frame.
			SetRemaindTime(mCountTimeSecond);
			mCountTimeSecond -= Time.deltaTime;
		}
	}

	void SetRemaindTime(float times)
	{
		if (times > 0f)
		{
			m_CountDown.text = GetCdTime(times);
		}
		else
		{
			UIMgr.HideUI(UIID);
			isStart = false;
			m_CountDown.text = "0";
		}
	}

	/// <summary>
	/// Hours and days are folded into a single hour field, so 1 day and 2 hours gives "26:MM:SS".
	/// Under an hour it shows MM:SS, and under a minute it shows the bare seconds. A time of zero
	/// or less gives an empty string.
	/// </summary>
	string GetCdTime(float times)
	{
		string strTime = string.Empty;
		if (times > 0f)
		{
			GameTime gameTime = new GameTime(times);
			if (gameTime.Hour > 0 || gameTime.Day > 0)
			{
				strTime = (gameTime.Hour + gameTime.Day * 24).ToString("D2") + ":" + gameTime.Minute.ToString("D2") + ":" + gameTime.Second.ToString("D2");
			}
			else if (gameTime.Minute > 0)
			{
				strTime = gameTime.Minute.ToString("D2") + ":" + gameTime.Second.ToString("D2");
			}
			else
			{
				strTime = gameTime.Second.ToString();
			}
		}
		return strTime;
	}

	void StartCountDown(float time)
	{
		mCountTimeSecond = time;
		isStart = true;
	}
}
