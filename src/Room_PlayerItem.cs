/*
 * Relays click, drag and press events received by this object to the GameObject set by SetTarget.
 * It uses SendMessage with DontRequireReceiver, so a target lacking a handler raises no error.
 * Until a target is set, events are dropped.
 */
using UnityEngine;

/// <summary>
/// 挂在需要将事件转发到parent的UI上
/// </summary>
public class Room_PlayerItem : MonoBehaviour
{
    private GameObject mTarget;

    public void SetTarget(GameObject target)
    {
        mTarget = target;
    }

    private void OnClick()
    {
        if (mTarget != null)
        {
            mTarget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (mTarget != null)
        {
            mTarget.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnPress(bool preseed)
    {
        if (mTarget != null)
        {
            mTarget.SendMessage("OnPress", preseed, SendMessageOptions.DontRequireReceiver);
        }
    }
}
