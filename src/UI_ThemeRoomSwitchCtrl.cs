/*
 * Shows a tip followed by a two-digit minute:second countdown, both passed in through
 * ThemeRoomSwitchParam. OnShowWnd reads the parameter and draws the first text. Update then lowers
 * the remaining seconds by one each time a second has gathered, redraws the label, and stops
 * counting once the time reaches zero. Each redraw rescales all background transforms to fit the
 * label.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Scene;
using UnityEngine;


public class ThemeRoomSwitchParam
{
    public string Tips
    {
        set;
        get;
    }

    public int CountdownTime
    {
        set;
        get;
    }
}

public class UI_ThemeRoomSwitchCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_LblCountDown = null;
    [SerializeField]
    private Transform[] m_TransBgArr = null;
    [SerializeField]
    private Vector3 m_OriBgScale = Vector3.one;

    private ThemeRoomSwitchParam mParam = null;

    /// <summary>
    /// Seconds gathered since the last redraw; ShowToast resets it to 0.
    /// </summary>
    private float mCountdownTime = 0f;
    /// <summary>
    /// Remaining whole seconds shown in the label.
    /// </summary>
    private float mTotalTime = 0f;
    private bool mStartCountDown = false;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_themeroomswitch; }
    }
    public override void OnShowWnd(WndData wndData)
    {
        // If ExData is not a ThemeRoomSwitchParam, no text is drawn and no countdown starts,
        // because ShowToast never runs.
        mParam = wndData.ExData as ThemeRoomSwitchParam;
        if (mParam != null)
        {
            mTotalTime = mParam.CountdownTime;
            ShowToast();
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        mParam = null;
        base.OnHideWnd();
    }

    private void Update()
    {
        if (mStartCountDown)
        {
            // Example: with CountdownTime 3 the label shows 00:03, 00:02 and 00:01, then only the
            // tip once the third second passes; the next frame stops counting because the total is
            // 0.
            if (mTotalTime > 0)
            {
                mCountdownTime += Time.deltaTime;
                // Any excess over one second is dropped when ShowToast resets the counter to 0, so
                // each step takes at least a full second.
                if (mCountdownTime >= 1)
                {
                    mTotalTime -= 1;
                    ShowToast();
                }
            }
            else
            {
                mStartCountDown = false;
            }
        }
    }

    private void ShowToast()
    {
        string tips = mParam.Tips + " " + GetCdTime(mTotalTime);
        ShowTips(tips);
        mStartCountDown = true;
        mCountdownTime = 0;
    }

    private void ShowTips(string tips)
    {
        if (m_LblCountDown != null)
        {
            m_LblCountDown.text = tips;

            // Background scale is the label's relative size times its scale, plus m_OriBgScale;
            // the Vector2 product has z 0, so z comes only from m_OriBgScale.
            Vector3 bgScale = Vector2.Scale(m_LblCountDown.relativeSize, m_LblCountDown.cachedTransform.localScale);
            bgScale += m_OriBgScale;

            if (m_TransBgArr != null)
            {
                Transform bgTrans = null;
                for (int i = 0; i < m_TransBgArr.Length; i++)
                {
                    if (m_TransBgArr[i] != null)
                    {
                        bgTrans = m_TransBgArr[i];
                        if (bgTrans != null)
                        {
                            bgTrans.localScale = bgScale;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("UI_ThemeRoomSwitchCtrl.ShowTips m_LblCountDown can not be null");
        }

    }

    /// <summary>
    /// Zero or negative time gives an empty string; otherwise the GameTime minute and second are
    /// each padded to two digits.
    /// </summary>
    private string GetCdTime(float times)
    {
        string cdTimeStr = string.Empty;
        if (times > 0f)
        {
            GameTime gameTime = new GameTime(times);
            cdTimeStr = gameTime.Minute.ToString("D2") + ":" + gameTime.Second.ToString("D2");
        }
        return cdTimeStr;
    }
}
