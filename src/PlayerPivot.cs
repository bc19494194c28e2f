/*
 * Builds three helper transforms under a character body and realigns them every frame to the root
 * bone and the scene camera. AwakeEx must be called first: it creates the pivots, records the root
 * bone and positions them once, and until then Update does nothing because the root bone is null.
 * PivotFixed tracks the root bone's horizontal position at body level, and PivotBoneRotate shares
 * that position and takes the bone's yaw and roll. PivotLookCamera sits lower and faces the
 * camera. The camera is fetched lazily and can be swapped by SwitchCamera.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class PlayerPivot : MonoBehaviour
{
    public Transform PivotFixed
    {
        get
        {
            return m_PivotFixed;
        }
    }

    public Transform PivotBoneRotate
    {
        get
        {
            return m_PivotBoneRotate;
        }
    }

    public Transform PivotLookCamera
    {
        get
        {
            return m_PivotLookCamera;
        }
    }
    Transform mSceneCameraTrans;
    Camera mSceneCamera;
    /// <summary>
    /// Reads the current scene camera only while none is cached, caching its transform too; setting
    /// null makes the next read fetch it again.
    /// </summary>
    Camera SceneCamera
    {
        get
        {
            if (mSceneCamera == null)
            {
                mSceneCamera = PrideLor.Client.Logic.CommonLogicData.CurrentSceneCamera;
                if (mSceneCamera != null)
                {
                    mSceneCameraTrans = mSceneCamera.transform;
                }
            }
            return mSceneCamera;
        }
        set
        {
            mSceneCamera = value;
        }
    }
    public void SwitchCamera(bool isSwitch)
    {
        if (isSwitch)
        {
            // Switches to the camera at photo_mode/cam under camera_parent when that child has a
            // Camera component; otherwise the previous camera stays.
            GameObject of = GameObject.Find("camera_parent");
            Transform t1 = of.transform.FindChild("photo_mode/cam");
            if (t1 != null)
            {
                Camera c = t1.GetComponent<Camera>();
                if (c != null)
                {
                    SceneCamera = c;
                }
            }
        }
        else
        {
            SceneCamera = null;
        }
        // Clears the cached transform so SceneCameraTrans is derived again from the new camera on
        // its next read.
        mSceneCameraTrans = null;
    }
    public Transform SceneCameraTrans
    {
        get
        {
            if (mSceneCameraTrans == null)
            {
                if (SceneCamera != null)
                {
                    mSceneCameraTrans = SceneCamera.transform;
                }
            }
            return mSceneCameraTrans;
        }
        set
        {
            mSceneCameraTrans = value;
        }
    }


    public void AwakeEx(Transform bodyTrans, GameLayer playerLayer, Transform rootBoneTrans)
    {
        mTrans = transform;

        // The pivots are parented to bodyTrans rather than created under this object, so OnDestroy
        // removes their GameObjects explicitly.
        GameObject gameObject = new GameObject("PivotFixed");
        m_PivotFixed = gameObject.transform;

        gameObject = new GameObject("PivotBoneRotate");
        m_PivotBoneRotate = gameObject.transform;

        gameObject = new GameObject("PivotLookCamera");
        m_PivotLookCamera = gameObject.transform;

        // update fixed position
        m_PivotFixed.parent = bodyTrans;
        m_PivotFixed.localPosition = Vector3.zero;
        m_PivotFixed.localScale = Vector3.one;
        PrideLor.Client.Common.CommonFunc.SetLayer(m_PivotFixed.gameObject, playerLayer, true, GameLayer.Player);

        // rotate character with bone
        m_PivotBoneRotate.parent = bodyTrans;
        m_PivotBoneRotate.localPosition = Vector3.zero;
        m_PivotBoneRotate.localScale = Vector3.one;
        // The first world rotation matches the root bone; later frames overwrite only the local y
        // and z angles.
        m_PivotBoneRotate.rotation = rootBoneTrans.rotation;
        m_rootBoneTrans = rootBoneTrans;
        PrideLor.Client.Common.CommonFunc.SetLayer(m_PivotBoneRotate.gameObject, playerLayer, true, GameLayer.Player);


        // lookat camera
        m_PivotLookCamera.parent = bodyTrans;
        m_PivotLookCamera.localPosition = Vector3.zero;
        m_PivotLookCamera.localScale = Vector3.one;

        m_bIsControl = false;
        m_bNeedRotate = true;

        // Places the pivots at once so they are correct before the first Update.
        _UpdatePosition();
    }

    private Transform m_rootBoneTrans;
    private Transform m_PivotFixed;
    private Transform m_PivotBoneRotate;
    public Transform m_PivotLookCamera;
    public bool m_bIsControl;
    private bool m_bNeedRotate;

    Transform mTrans;

    Vector3 mTempPosition = Vector3.zero;
    Vector3 mTempFixedPos = Vector3.zero;
    Vector3 mTempCamPos = Vector3.zero;
    Vector3 mTempAngle = Vector3.zero;
    Vector3 mTempPivotPos = Vector3.zero;

    /// <summary>
    /// Matters only with a perspective camera: when false, PivotLookCamera keeps its last rotation
    /// relative to the body.
    /// </summary>
    public void SetNeetUpdate(bool need)
    {
        m_bNeedRotate = need;
    }

    void Update()
    {
        _UpdatePosition();
    }

    void OnDestroy()
    {
        if (m_PivotFixed != null)
        {
            Destroy(m_PivotFixed.gameObject);
        }
        if (m_PivotBoneRotate != null)
        {
            Destroy(m_PivotBoneRotate.gameObject);
        }
        if (m_PivotLookCamera != null)
        {
            Destroy(m_PivotLookCamera.gameObject);
        }
    }
    void _UpdatePosition()
    {
        // The root bone is null before AwakeEx, which also guards the pivot fields; with no camera
        // available nothing moves.
        if (m_rootBoneTrans != null && SceneCamera != null)
        {
            mTempPosition = m_PivotFixed.localPosition;
            // Zeroing local y first keeps PivotFixed at body level, while x and z then follow the
            // bone in world space.
            mTempPosition.y = 0;
            m_PivotFixed.localPosition = mTempPosition;

            mTempFixedPos = m_PivotFixed.position;
            mTempFixedPos.x = m_rootBoneTrans.position.x;
            mTempFixedPos.z = m_rootBoneTrans.position.z;
            m_PivotFixed.position = mTempFixedPos;
            m_PivotBoneRotate.position = mTempFixedPos;
            mTempAngle = m_PivotBoneRotate.localEulerAngles;
            // Keeps the pivot's own x angle but copies the bone's local yaw and roll.
            mTempAngle.y = m_rootBoneTrans.localEulerAngles.y;
            mTempAngle.z = m_rootBoneTrans.localEulerAngles.z;
            m_PivotBoneRotate.localRotation = Quaternion.Euler(mTempAngle);

            mTempCamPos = SceneCameraTrans.position;
            // The camera point is taken at the fixed pivot's height, so LookAt mostly yaws toward
            // the camera, with a slight tilt because PivotLookCamera sits lower.
            mTempCamPos.y = mTempFixedPos.y;

            mTempPivotPos = mTempFixedPos;
            // Example: with a body scale x of 1.25, the pivot sits 1.0 below the root bone.
            mTempPivotPos.y = (m_rootBoneTrans.position.y - 0.8f * mTrans.localScale.x);
            m_PivotLookCamera.position = mTempPivotPos;

            if (mSceneCamera.orthographic)
            {
                // An identity local rotation makes the pivot simply share the body's rotation
                // under an orthographic camera.
                m_PivotLookCamera.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else
            { 
                if(m_bNeedRotate)
                    {
                        m_PivotLookCamera.LookAt(mTempCamPos);
                }

            }
        }
    }
}
