/*
 * Lets touch input on this widget steer the studio camera. A one-finger drag turns the scene
 * camera controller, using only the drag's stronger axis. A two-finger drag changes the player
 * scale through StudioData and then limits the camera's local position. The yaw and pitch angles
 * add up across drags, are first taken from the controller's current rotation, and are set back to
 * zero by StudioData.CallBackEvent.
 */
using UnityEngine;

using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;


public class Studio_SrpingCameraCtrl : MonoBehaviour
{
    private float mCamRotationSide;
    private float mCamRotationUp;

    private Transform mCamCtrl;
    private Transform mCamTrans;

    /// <summary>
    /// Drag pixels per full step of mRotationAngle: 900 px across or 1500 px up and down equals 180
    /// degrees.
    /// </summary>
    private Vector2 m_TouchArea = new Vector2(900f, 1500f);
    float m_MultiTouchDistance;

    private Vector2 mRotationAngle = new Vector2(180f, 180f);

    private Vector2 mPosition = Vector2.zero;

    /// <summary>
    /// Limits for the target camera's local x and y; the upper y limit is raised further for scaled
    /// players in MoveCamera.
    /// </summary>
    private Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7f);
    private Vector3 m_Max = new Vector3(1.7f, 1.2f, -1f);
    private float m_Vertical = 440f;

    void SpringCamera(Vector2 pos)
    {
        // The controller is looked up on first use only, and the angles start from its current
        // Euler angles. After Init the stored angles are zero and rotation starts again from
        // there.
        if (mCamCtrl == null && CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null)
        {
            mCamCtrl = CSceneBehaviour.Current.CameraControl.Trans;
            mCamRotationSide = mCamCtrl.eulerAngles.y;
            mCamRotationUp = mCamCtrl.eulerAngles.x;
        }

        // A 90 px horizontal drag gives 90 / 900 = 0.1, times 180 = 18 degrees of yaw.
        mCamRotationSide += pos.x * mRotationAngle.x;
        // Subtracted, so a drag upward lowers the pitch angle.
        mCamRotationUp -= pos.y * mRotationAngle.y;

        mCamCtrl.rotation = Quaternion.Euler(mCamRotationUp, mCamRotationSide, 0);
    }

    void Start()
    {
        StudioData.CallBackEvent += Init;

        if (CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null && CSceneBehaviour.Current.CameraControl.TargetCamera != null)
        {
            mCamTrans = CSceneBehaviour.Current.CameraControl.TargetCamera.transform;
        }

    }

    void OnDestroy()
    {
        StudioData.CallBackEvent -= Init;
    }

    void Init()
    {
        mCamRotationSide = 0;
        mCamRotationUp = 0;
    }

    void OnPress(bool bPress)
    {
        if (bPress && Input.touchCount > 1)
        {
            // Records the starting finger distance so the first pinch step measures from the
            // moment of the press.
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (Input.touchCount > 1)
        {
            float newDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);

            // Each 440 px of change in finger distance is one unit of scale: spreading the fingers
            // by 44 px gives +0.1.
            float scale = (newDistance - m_MultiTouchDistance) / m_Vertical;

            // Stored at once, so each drag event passes on only the change since the last event,
            // not since the press.
            m_MultiTouchDistance = newDistance;

            SetScale(scale);
        }
        else
        {
            // Only the larger component is kept, so each drag either turns or tilts. On a tie, x
            // is dropped.
            if ((Mathf.Abs(delta.x) > Mathf.Abs(delta.y)))
            {
                delta.y = 0;
            }
            else
            {
                delta.x = 0;
            }
            mPosition.x = delta.x / m_TouchArea.x;
            mPosition.y = delta.y / m_TouchArea.y;
            SpringCamera(mPosition);
        }
    }

    void SetScale(float scale)
    {
        StudioData.SetPlayerScale(scale);
        MoveCamera(Vector2.zero);
    }

    void MoveCamera(Vector2 pos)
    {
        Vector3 camTemp = mCamTrans.transform.localPosition;
        float scale = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // How much the main player is scaled above normal size; each extra unit raises the
            // upper y limit by 1.8. A scale of 1.5 gives maxY = 1.2 + 0.9 = 2.1.
            scale = player.transform.localScale.x - 1;
        }
        float maxY = m_Max.y + scale * 1.8f;
        // Only x and y are clamped; z is written back unchanged.
        camTemp.x = Mathf.Clamp(camTemp.x, m_Min.x, m_Max.x);
        camTemp.y = Mathf.Clamp(camTemp.y, m_Min.y, maxY);
        mCamTrans.transform.localPosition = camTemp;
    }
}
