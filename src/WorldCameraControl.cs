/*
 * Drives a swipeable world-map camera. Once the camera has glided to the current address,
 * horizontal drags pan it; on release it either sends a tap message or steps the address left or
 * right with wrap-around. ChangeAddress runs each Update and lerps the camera to the address
 * transform, allowing drags again when it finishes. mCurrentAddress is static, so all instances
 * share it and it persists until ClearCache; the FSM receives it as a 1-based screen_index.
 */
using System;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

public class WorldCameraControl : MonoBehaviour
{
    #region public
    public static int mCurrentAddress = 0;
    #endregion

    #region inspector
    [SerializeField]
    private float m_TouchMovePower = 100;   //拖动灵敏度
    [SerializeField]
    private BoxCollider m_Collider;         //碰撞体

    [SerializeField]
    private Transform[] mAddressList;       //地址列表

    [SerializeField]
    private PlayMakerFSM m_FSM;             //动画状态

    [SerializeField]
    private GameObject m_Target;            //目标物件

    public string functionName; 
    #endregion

    #region private
    private Transform mCameraTran;                      //摄像机

    private bool mFinishedMoveAddress = false;          //地图移动是否完成

    private float movedDistance = 0.0f;                 //移动距离

    private float m_CalcTime = 0.0f;                    //插值系数
    #endregion

    #region method
    private void Start()
    {
        if (m_Collider != null)
        {
            // Sizes the collider to the screen's pixel dimensions with zero depth, centred at z
            // 30.
            Vector3 center = new Vector3(0.0f, 0.0f, 30.0f);
            m_Collider.center = center;
            Vector3 size = new Vector3(Screen.width, Screen.height, 0.0f);
            m_Collider.size = size;
        }

        // A zero move only looks up and caches the camera transform.
        MoveCamera(0.0f);                                   //移动摄像机

        mFinishedMoveAddress = false;
        // 默认第一个地点
        OnSwitchWorld();

        Messenger.AddListener("NewGuide_ShowGuideArrow_SwitchWorld", OnSwitchWorld);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_SwitchWorld", OnSwitchWorld);
    }

    private void OnSwitchWorld()
    {
        // Acts only while the guide quest state is below 4 and an FSM is assigned; the listed
        // guide steps force the first address.
        if (NewGuideData.m_GuideQuestState < 4 && m_FSM != null)
        {
            // 跳转世界做特殊处理
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance ||
                NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition ||
                NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {
                mCurrentAddress = 0;
            }

            // 设置相机角度
            m_FSM.FsmVariables.FindFsmInt("screen_index").Value = mCurrentAddress + 1;
            m_FSM.SendEvent("screen_index");
            // Clearing the flag starts the glide again and blocks dragging until it ends.
            mFinishedMoveAddress = false;
            ChangeAddress();
        }
    }

    private void Update()
    {
        ChangeAddress();        //切换地址
    }

    void OnPress(bool isPress)
    {
        //检查是否已经移动完成
        if (!isPress && mFinishedMoveAddress)
        {
            // A release with total movement under 40 / Screen.width counts as a tap: at 800 pixels
            // wide the limit is 0.05, which with m_TouchMovePower 100 is 5 pixels of drag.
            if (Math.Abs(movedDistance) < 40.0 / (Screen.width))
            {
                if (!string.IsNullOrEmpty(functionName) && null != m_Target)
                {
                    m_Target.SendMessage(functionName, m_Target, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                //向左拖动
                if (movedDistance < 0.0f)
                {
                    ++mCurrentAddress;
                    if (mCurrentAddress >= mAddressList.Length)
                    {
                        mCurrentAddress = 0;
                    }
                }

                //向右拖动
                if (movedDistance > 0.0f)
                {
                    --mCurrentAddress;
                    if (mCurrentAddress < 0)
                    {
                        mCurrentAddress = mAddressList.Length - 1;
                    }
                }
            }

            //重置标志位
            mFinishedMoveAddress = false;
            // After either a tap or a swipe the flags reset, so ChangeAddress glides the camera to
            // the current address, back to the same spot if the address did not change.
            m_CalcTime = 0.0f;
            movedDistance = 0.0f;

            if (m_FSM!=null)
            {
                m_FSM.FsmVariables.FindFsmInt("screen_index").Value = mCurrentAddress + 1;
                m_FSM.SendEvent("screen_index");
            }            
        }
    }

    void OnDrag(Vector2 delta)
    {
        //拖动摄像机=>拖动完成一次=>切换地址
        if (mFinishedMoveAddress)
        {
            // Drag pixels are divided by m_TouchMovePower and summed, and the camera moves along
            // world x opposite to the finger.
            float movePos = delta.x / m_TouchMovePower;
            movedDistance += movePos;
            MoveCamera(movePos);
        }

    }

    void MoveCamera(float movePos)
    {
        //获取摄像机层级
        if (mCameraTran == null && (null != CSceneBehaviour.Current))
        {
            mCameraTran = CSceneBehaviour.Current.CameraControl.Trans;
        }
        if (mCameraTran != null)
        {
            mCameraTran.Translate(-Vector3.right * movePos, Space.World);
        }
    }

    void ChangeAddress()
    {
        if (!mFinishedMoveAddress && mCameraTran!=null)
        {
            // m_CalcTime grows by 2 per second, so the glide ends after about half a second; each
            // frame lerps from the current pose, so the motion eases out, and the clamped final
            // step lands exactly on the target.
            m_CalcTime += 2.0f * Time.deltaTime;
            mCameraTran.localPosition = Vector3.Lerp(mCameraTran.localPosition,
                mAddressList[mCurrentAddress].localPosition, m_CalcTime);

            mCameraTran.localEulerAngles = Vector3.Lerp(mCameraTran.localEulerAngles,
                mAddressList[mCurrentAddress].localEulerAngles, m_CalcTime);

            if (m_CalcTime >= 1.0f)
            {
                mFinishedMoveAddress = true;
            }
        }        
    }
                
    public static void ClearCache()
    {
        mCurrentAddress = 0;
    }

    #endregion
}
