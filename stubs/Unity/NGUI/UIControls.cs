// Stand-in for the NGUI UI kit's input controls (UICheckbox, UIInput, UISlider, UIScrollBar): they keep what is set and give it back.
using System;
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public Transform radioButtonRoot;

    bool mChecked = true;
    bool mStarted = false;

    public bool isChecked
    {
        get { return mStarted ? mChecked : startsChecked; }
        set
        {
            if (radioButtonRoot == null || value || !mStarted) Set(value);
        }
    }

    void Awake()
    {
        mChecked = startsChecked;
    }

    void Start()
    {
        mStarted = true;
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            startsChecked = state;
            mChecked = state;
            return;
        }
        if (mChecked == state) return;
        if (radioButtonRoot != null && state)
        {
            UICheckbox[] cbs = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
            for (int i = 0; i < cbs.Length; ++i)
            {
                if (cbs[i] != this && cbs[i].radioButtonRoot == radioButtonRoot) cbs[i].Set(false);
            }
        }
        // Only the flag changes; NGUI's checkbox also shows or hides its check sprite and tells
        // onStateChange and eventReceiver.
        mChecked = state;
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars = 0;
    public bool isPassword = false;

    string mText = "";
    string mDefaultText = "";
    bool mSelected = false;

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public string text
    {
        get { return mText; }
        set
        {
            string s = value ?? "";
            if (maxChars > 0 && s.Length > maxChars) s = s.Substring(0, maxChars);
            bool changed = s != mText;
            mText = s;
            UpdateLabel();
            if (changed) gameObject.SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public bool selected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            UpdateLabel();
        }
    }

    /// <summary>Length of the text counting a wide (non-ASCII) character as two.</summary>
    public int curCharCount
    {
        get
        {
            int count = 0;
            foreach (char c in mText) count += c < 128 ? 1 : 2;
            return count;
        }
    }

    /// <summary>Adds the input at the end of the text (as typed at the caret).</summary>
    public void Append(string input)
    {
        text = mText + input;
    }

    /// <summary>Moves the label to the given local x.</summary>
    public void ResetLabelPosX(float x)
    {
        if (label == null) return;
        Vector3 pos = label.cachedTransform.localPosition;
        pos.x = x;
        label.cachedTransform.localPosition = pos;
    }

    void UpdateLabel()
    {
        if (label == null) return;
        if (string.IsNullOrEmpty(mText) && !mSelected) label.text = mDefaultText;
        else label.text = isPassword ? new string('*', mText.Length) : mText;
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float rawValue = 1f;

    /// <summary>
    /// Only clamps and stores; NGUI's slider also snaps to numberOfSteps, redraws its foreground
    /// and calls onValueChange.
    /// </summary>
    public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);

    /// <summary>Called when the bar's alpha changes (the bar fades in or out).</summary>
    public OnScrollBarChange onAlphaChange;

    [SerializeField] float mScroll = 0f;
    [SerializeField] float mAlpha = 1f;

    /// <summary>
    /// Only clamps and stores; NGUI's bar also redraws its foreground and calls onChange.
    /// </summary>
    public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }

    public float alpha
    {
        get { return mAlpha; }
        set
        {
            float a = Mathf.Clamp01(value);
            if (a == mAlpha) return;
            mAlpha = a;
            if (onAlphaChange != null) onAlphaChange(this);
        }
    }
}
