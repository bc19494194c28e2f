/*
 * A checkbox or radio-button toggle. When its state changes it fades its check sprites, plays
 * animations, swaps label effect colors and sends a message to eventReceiver. Clicks and the three
 * Checked setters all go through Set, which does nothing when the state is unchanged after the
 * first sync. Awake sets the sprites to their starting alpha, and Start applies startsChecked
 * unless a setter already ran before Start. Boxes that share a radioButtonRoot uncheck each other
 * when one becomes checked.
 */
using UnityEngine;


public class UICheckboxExtern : MonoBehaviour
{
    /// <summary>
    /// Set to the box that is sending its message, so the receiver can tell which box fired. It is
    /// not cleared afterwards.
    /// </summary>
    public static UICheckboxExtern current;

    public UIWidget[] checkSprite = null;
    public Animation[] checkAnimation = null;

    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public bool startsChecked = true;
    public float uncheckAlpha = 0.0f;
    public float checkAlpha = 1f;
    public bool needTweenColor = true;

    public Transform radioButtonRoot = null;

    bool mHasSync = false;
    bool mChecked = false;
    bool mStarted = false;
    bool mIgnoreStart = false;


    public bool needActiveEffectColor = false;
    public UILabel[] needEffectColorlabels;
    public Color[] activiteEffectColor;
    Color[] labelInitColor;


    /// <summary>
    /// Whether the checkbox is currently checked (read-only).
    /// </summary>

    public bool isChecked { get { return mChecked; } }

    /// <summary>
    /// In a radio group, a started box ignores requests to uncheck, so clicking the checked button
    /// leaves it checked. Before Start, any value is accepted.
    /// </summary>
    public bool CheckedGradually { set { if (radioButtonRoot == null || value || !mStarted) Set(value, false); } }

    /// <summary>
    /// Same group rule as CheckedGradually, but the alpha snaps instead of fading.
    /// </summary>
    public bool CheckedInstantly { set { if (radioButtonRoot == null || value || !mStarted) Set(value, true); } }

    /// <summary>
    /// Same group rule with a fade, but no message is sent to eventReceiver.
    /// </summary>
    public bool CheckedWithoutSendMsg { set { if (radioButtonRoot == null || value || !mStarted) Set(value, false, false); } }

    void Awake()
    {
        float checkAlphaLocal = startsChecked ? checkAlpha : uncheckAlpha;
        AlphaCheckSprite(checkAlphaLocal);
        // The labels' original effect colors are saved here so that unchecking can restore them.
        // Set reads these arrays by index.
        if (needActiveEffectColor && needEffectColorlabels != null)
        {
            int len = needEffectColorlabels.Length;
            labelInitColor = new Color[len];
            for (int i = 0; i < len; i++)
            {
                labelInitColor[i] = needEffectColorlabels[i].effectColor;
            }
        }
    }

    void Start()
    {
        mStarted = true;
        // mIgnoreStart is set when Set ran before Start, so startsChecked does not override that
        // earlier value.
        if (!mIgnoreStart)
        {
            Set(startsChecked, true);
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            if (needTweenColor)
            {
                CheckedGradually = !isChecked;
            }
            else
            {
                CheckedInstantly = !isChecked;  
            }
        }
    }

    void Set(bool state, bool instant, bool sendMsg = true)
    {
        if (!mStarted) mIgnoreStart = true;
        // mHasSync lets the first call through even when the state equals the default false, so
        // the visuals and listeners are set up once.
        if (!mHasSync || (mChecked != state))
        {
            mHasSync = true;

            // If this checkbox is part of a radio button group, clear all other radio buttons in the group
            if (radioButtonRoot != null && state)
            {
                // The search includes inactive children. Only boxes pointing at the same root are
                // unchecked, and each sends its own message and effects.
                UICheckboxExtern[] checkBoxList = radioButtonRoot.GetComponentsInChildren<UICheckboxExtern>(true);
                
                for (int i = 0,lenght = checkBoxList.Length; i < lenght; ++i)
                {
                    UICheckboxExtern cb = checkBoxList[i];
                    if (cb != this && cb.radioButtonRoot == radioButtonRoot) 
                        cb.Set(false, instant);
                }
            }

            mChecked = state;
            // With the default alphas, checked gives 1 and unchecked gives 0.
            float finalAlpha = mChecked ? checkAlpha : uncheckAlpha;
            if (instant) 
            {
                AlphaCheckSprite(finalAlpha);
            }
            else
            {
                TweenCheckSprite(finalAlpha);
            }
            
            // Notify the listener delegate
            if (sendMsg && (eventReceiver != null) && !string.IsNullOrEmpty(functionName))
            {
                current = this;
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
            }

            // Play the checkmark animation
            if (checkAnimation != null)
            {
                AnimationOrTween.Direction dir = state ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
                for (int i = 0; i < checkAnimation.Length; i++)
                {
                    if (checkAnimation[i] != null)
                    {
                        ActiveAnimation.Play(checkAnimation[i], dir);
                    }
                }
            }

            if (needActiveEffectColor)
            {
                for (int i = 0; i < needEffectColorlabels.Length; i++)
                {
                    if (state)
                    {
                        // Labels beyond the length of activiteEffectColor keep their current
                        // effect color when checked.
                        if (activiteEffectColor.Length >i)
                        {
                            needEffectColorlabels[i].effectColor = activiteEffectColor[i];
                        }
                    }
                    else
                    {
                        // Restores the effect color captured in Awake.
                        needEffectColorlabels[i].effectColor = labelInitColor[i];
                    }
                }
            }
        }
    }

    void AlphaCheckSprite(float alpha)
    {
        if (checkSprite != null)
        {
            for (int i = 0; i < checkSprite.Length; i++)
            {
                if (checkSprite[i] != null)
                {
                    checkSprite[i].alpha = alpha;
                }
            }
        }
    }

    void TweenCheckSprite(float alpha)
    {
        if (checkSprite != null)
        {
            for (int i = 0; i < checkSprite.Length; i++)
            {
                if (checkSprite[i] != null)
                {
                    Color spriteColor = checkSprite[i].color;
                    spriteColor.a = alpha;
                    // Fades over 0.2 seconds, changing only alpha and keeping the sprite's RGB.
                    TweenColor.Begin(checkSprite[i].gameObject, 0.2f, spriteColor);
                }
            }
        }
    }
}
