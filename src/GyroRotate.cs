/*
 * Turns this object around its Y axis from the device gyroscope, within plus or minus
 * m_RotateAngle degrees. Start takes the on/off state from the player setting and subscribes to
 * GYRO_STATE_CHANGE, OnDestroy unsubscribes, and LateUpdate rotates only while the gyro is on.
 */
using UnityEngine;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Common.Messengers;

public class GyroRotate : MonoBehaviour
{
    private float angleY;
    [SerializeField]
    private float m_RotateAngle = 8f;
    private bool gyroEnable = true;
    private Vector3 angle = Vector3.zero;
    private readonly float rotateSpeed = 0.6f;
    protected void Start()
    {
        Input.gyro.enabled = PlayerSetting.OpenWorldMapGyro;
        gyroEnable = Input.gyro.enabled;
        Messenger<bool>.AddListener("GYRO_STATE_CHANGE", OnGyroStateChange);
    }
    protected void OnDestroy()
    {
        Messenger<bool>.RemoveListener("GYRO_STATE_CHANGE", OnGyroStateChange);
    }
    private void OnGyroStateChange(bool bState)
    {
        if (bState != gyroEnable)
        {
            Input.gyro.enabled = bState;
            gyroEnable = Input.gyro.enabled;
            // Snaps the local rotation back to zero so a toggled gyro starts from rest.
            transform.localEulerAngles = Vector3.zero;
        }
    }
    protected void LateUpdate()
    {
        if (gyroEnable == false)
        {
            return;
        }
        // The summed Y rate is clamped and written back, so the stored sum never passes the limit;
        // with the default 8, a sum of 10 is stored as 8.
        angle.y += Input.gyro.rotationRate.y;
        angleY = angle.y;
        if (angleY > m_RotateAngle)
        {
            angleY = m_RotateAngle;
        }
        if (angleY < -m_RotateAngle)
        {
            angleY = -m_RotateAngle;
        }
        angle.y = angleY;
        Quaternion qua = Quaternion.Euler(angle);
        // Eases toward the target: at 60 fps the Slerp fraction is 0.6 × 1/60 = 0.01 per frame.
        transform.rotation =Quaternion.Slerp(transform.rotation, qua, rotateSpeed * Time.deltaTime);
    }
}
