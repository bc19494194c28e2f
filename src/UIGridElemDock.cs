/*
 * Each frame, casts a ray from a fixed world point and, when the object hit differs from the last
 * one reported, sends a message with that object to the event target. Awake computes the ray
 * origin and layer mask once, so moving this object later does not move the ray. No ray is cast
 * while the drag panel is pressed. Refresh forgets the last hit, so the next hit is reported again
 * even if it is the same object.
 */
using UnityEngine;

public class UIGridElemDock : MonoBehaviour
{
    [SerializeField]
    private GameObject m_EventTarget;

    [SerializeField]
    private string m_EventName;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private Vector3 m_RayPos = Vector3.zero;

    [SerializeField]
    private Vector3 m_RayDirection = Vector3.back;

    [SerializeField]
    private int m_RaycastLayer;

    /// <summary>
    /// -1 sets every bit, so the ray hits all layers unless a positive layer index is configured.
    /// </summary>
    private int mMask = -1;
    Vector3 mOriPos = Vector3.zero;

    private bool mValid;
    GameObject mDockObj;

    void Awake()
    {
        if (m_EventTarget != null && !string.IsNullOrEmpty(m_EventName))
        {
            mValid = true;
            // Layer 0 cannot be chosen on its own; e.g. m_RaycastLayer 8 gives the mask 256.
            if (m_RaycastLayer > 0)
            {
                mMask = 1 << m_RaycastLayer;
            }
            mOriPos = transform.position + m_RayPos;
        }
    }

    // Use this for initialization
    void Start () 
    {
        CheckDock();
    }
    
    // Update is called once per frame
    void Update () 
    {
        CheckDock();
    }

    void CheckDock()
    {
        if (mValid)
        {
            bool ifRay = true;

            if (m_DragPanel != null && m_DragPanel.IsPressed)
                ifRay = false;

            if (ifRay)
            {
                RaycastHit hit;
                // A miss leaves mDockObj unchanged, so losing the hit sends no message.
                if (Physics.Raycast(mOriPos,
                    m_RayDirection, out hit, float.PositiveInfinity, mMask))
                {
                    if (mDockObj != hit.transform.gameObject)
                    {
                        mDockObj = hit.transform.gameObject;
                        m_EventTarget.SendMessage(m_EventName, mDockObj, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    public void Refresh()
    {
        mDockObj = null;
    }
}
