using UnityEngine;

/// <summary>
/// Forwards UI click, drag and press events to mTarget. With no target set the event is dropped,
/// and a target without a handler is not an error.
/// </summary>
public class ButtonMessengerProxy : MonoBehaviour
{
    [SerializeField] private GameObject mTarget;

    /// <summary>
    /// On click event
    /// </summary>

    void OnClick ()
	{
		if(mTarget != null)
            mTarget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// On drag event
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		if(mTarget != null)
            mTarget.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// On press event
	/// </summary>

	void OnPress (bool pressed)
	{
		if(mTarget != null)
            mTarget.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}
}
