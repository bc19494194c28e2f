/*
 * A checkbox that can share a group with other checkboxes so that at most radioMultiCount of them
 * are checked at once. Set is the single path for state changes. It counts the other checked
 * members under radioButtonRoot and, when the limit is reached, sends the forbid message and
 * refuses. Otherwise it stores the state, sets or tweens the check sprites' alpha, sends the
 * checked or unchecked message and plays the check animations. Clicks toggle with a tween, and
 * Start applies startsChecked instantly unless Set already ran before Start.
 */
using UnityEngine;

public class UIMultiCheckbox : MonoBehaviour
{
	public UISprite[] checkSprite;
	public Animation[] checkAnimation;

	public GameObject eventReceiver;
	public string functionChecked = "OnChecked";
    public string functionUnchecked = "OnUnchecked";
    public string functionForbid = "OnForbidden";

    public bool startsChecked = false;

    public Transform radioButtonRoot;
    public int radioMultiCount = 1;

    /// <summary>
    /// While false, the first Set runs even if the state equals mChecked, so the initial visuals
    /// and message still go out.
    /// </summary>
    private bool mHasSync = false;
    private bool mChecked = false;
    private bool mStarted = false;
    /// <summary>
    /// Marks a Set made before Start, so Start does not overwrite that state with startsChecked.
    /// </summary>
    private bool mIgnoreStart = false;

    public bool isChecked { get { return mChecked; } }

    public bool CheckedGradually
    {
        set
        {
            Set(value, false);
        }
    }

    public bool CheckedInstantly
    {
        set
        {
            Set(value, true);
        }
    }

    void Awake()
    {
        // The limit is at least 1, so a grouped box can always be the only one checked.
        if (radioMultiCount < 1)
            radioMultiCount = 1;

        float alpha = startsChecked ? 1f : 0f;
       
        // Only the sprites' alpha is set here; mChecked stays false and no message is sent until
        // Set runs.
        AlphaCheckSprite(alpha);
    }

    void Start()
    {
        mStarted = true;
        if (!mIgnoreStart)
            Set(startsChecked, true);
    }

    void OnClick()
    {
        if (enabled) CheckedGradually = !isChecked;
    }

    void Set(bool state, bool instant)
    {
        if (!mStarted)
        {
            mIgnoreStart = true;
        }

        // After the first call, a Set with the current state does nothing.
        if (!mHasSync || mChecked != state)
        {
            mHasSync = true;

            bool set = true;
            if (state)
            {
                int cnt = 0;
                if (radioButtonRoot != null)
                {
                    // Includes inactive children; only boxes whose own radioButtonRoot is this
                    // same root are counted below.
                    UIMultiCheckbox[] radios = radioButtonRoot.GetComponentsInChildren<UIMultiCheckbox>(true);
                    for (int i = 0, imax = radios.Length; i < imax; ++i)
                    {
                        var cb = radios[i];
                        // e.g. a limit of 2 with two others checked gives cnt 2, so this box is
                        // refused; unchecking is never refused because counting happens only when
                        // state is true.
                        if (cb != this && cb.radioButtonRoot == radioButtonRoot && cb.isChecked)
                        {
                            ++cnt;
                        }
                    }
                }

                // A refused Set has still set mHasSync, and mChecked keeps its old value.
                if (cnt >= radioMultiCount)
                {
                    if (eventReceiver != null && !string.IsNullOrEmpty(functionForbid))
                    {
                        eventReceiver.SendMessage(functionForbid, gameObject, SendMessageOptions.DontRequireReceiver);
                    }
                    set = false;
                }
            }

            if (set)
            {
                mChecked = state;

                float alpha = mChecked ? 1f : 0f;
                if (instant)
                {
                    // An instant change sets alpha directly, while a gradual one tweens it.
                    AlphaCheckSprite(alpha);
                }
                else
                {
                    TweenCheckSprite(alpha);
                }


                // Send out notifications
                string sendFunc = mChecked ? functionChecked : functionUnchecked;
                if (eventReceiver != null && !string.IsNullOrEmpty(sendFunc))
                {
                    eventReceiver.SendMessage(sendFunc, gameObject, SendMessageOptions.DontRequireReceiver);
                }
                
                // Play the checkmark animation
                if (checkAnimation != null)
                {
                    // Forward when checking, Reverse when unchecking.
                    AnimationOrTween.Direction animTo = state ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;

                    for (int i = 0; i < checkAnimation.Length; ++i)
                    {
                        if (checkAnimation[i] != null)
                        {
                            ActiveAnimation.Play(checkAnimation[i], animTo);
                        }
                    }
                }
            }
        }
    }

    void AlphaCheckSprite(float alpha)
    {
        if (checkSprite != null)
        {
            for (int i = 0; i < checkSprite.Length; ++i)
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
            for (int i = 0; i < checkSprite.Length; ++i)
            {
                if (checkSprite[i] != null)
                {
                    Color from = checkSprite[i].color;
                    from.a = alpha;
                    // Tweens over 0.2 seconds to the sprite's current color with only the alpha
                    // replaced.
                    TweenColor.Begin(checkSprite[i].gameObject, 0.2f, from);
                }
            }
        }
    }
}
