/*
 * Tweens one camera value, either a viewport rect field or a local position axis, from m_nFrom to
 * m_nTo over m_nTime seconds at constant speed. InitNode must supply the camera before Play, which
 * applies the start value. DoUpdate then moves the value each frame and stops exactly at m_nTo.
 */
using UnityEngine;

[System.Serializable]
public class TweenCameraViewRectMoveNode
{
    [SerializeField]
    private CameraRectPart m_eCameraRectPart = CameraRectPart.RectX;
    [SerializeField]
    private float m_nFrom;
    [SerializeField]
    private float m_nTo;
    [SerializeField]
    private float m_nTime;
    
    private Camera m_Camera;
    private bool m_isPlayering;
    private float m_nVector;
    private float m_nCurValue;
    private float m_nSpeed;

    public bool IsPlayering { get { return m_isPlayering; } }

    public void InitNode(Camera camera)
    {
        m_Camera = camera;
    }

    public void Play()
    {
        // Direction is +1 or −1, and equal from and to values count as −1. Example: from 0 to 0.5
        // over 2 s gives a speed of 0.25 per second.
        m_nVector = m_nTo - m_nFrom > 0 ? 1 : -1;
        m_nCurValue = m_nFrom;
        ChangeCameraRectValue(m_nFrom);

        m_nSpeed = Mathf.Abs(m_nTo - m_nFrom) / m_nTime;

        m_isPlayering = true;
    }

    private void ChangeCameraRectValue(float nValue)
    {
        // For position parts, the rect switch below falls to its default case and reassigns the
        // rect unchanged.
        if(m_eCameraRectPart >= CameraRectPart.PosX && m_eCameraRectPart <= CameraRectPart.PosY)
        {
            Vector3 vPos = m_Camera.transform.localPosition;
            switch(m_eCameraRectPart)
            {
                case CameraRectPart.PosX:
                    vPos.x = nValue;
                    break;
                case CameraRectPart.PosY:
                    vPos.y = nValue;
                    break;
            }
            m_Camera.transform.localPosition = vPos;
        }

        Rect rect = m_Camera.rect;
        switch (m_eCameraRectPart)
        {
            case CameraRectPart.RectX:
                rect.x = nValue;
                break;
            case CameraRectPart.RectY:
                rect.y = nValue;
                break;
            case CameraRectPart.RectW:
                rect.width = nValue;
                break;
            case CameraRectPart.RectH:
                rect.height = nValue;
                break;
            default:
                break;
        }
        m_Camera.rect = rect;
    }

    public void DoUpdate()
    {
        if (!m_isPlayering)
        {
            return;
        }

        m_nCurValue += (m_nVector * m_nSpeed) * Time.deltaTime;

        // Clamping to m_nTo on the frame it is reached or passed keeps the last frame from
        // overshooting; for example, 0.48 + 0.25 × 0.1 = 0.505 becomes 0.5.
        if (m_nVector > 0)
        {
            if (m_nCurValue >= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlayering = false;
            }
        }
        else
        {
            if (m_nCurValue <= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlayering = false;
            }
        }

        ChangeCameraRectValue(m_nCurValue);
    }
}
