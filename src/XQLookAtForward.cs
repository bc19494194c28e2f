/*
 * While looking is enabled and a target is set, turns the object about the vertical axis toward
 * mLookTarget each LateUpdate, leaving its x and z Euler angles unchanged.
 */
using UnityEngine;

/// <summary>
/// 使物体保持面向前方观看
/// </summary>
/// <remarks>
/// 用于NPC观看主角，在X-Z平面面向目标观看，Y轴不改动
/// </remarks>
public class XQLookAtForward : MonoBehaviour
{
	[SerializeField]
	Transform	mLookTarget;
	
	Transform	mTrans;
	bool		mIsLooking = true;
	Quaternion rot= Quaternion.identity;

	public bool Looking
	{
		set
		{
			mIsLooking = value;
		}
	}

    public Transform LookTarget
    {
        set
        {
            mLookTarget = value;
        }
    }

	#region MonoBehaviour接口
	void Awake()
	{
		mTrans = transform;
	}
	
	void LateUpdate()
	{
        if (mIsLooking && mLookTarget != null && mTrans != null)
        {
            // The target is moved to this object's height, so only the horizontal direction sets
            // the yaw.
            rot = Quaternion.LookRotation(new Vector3(mLookTarget.position.x, mTrans.position.y, mLookTarget.position.z) - mTrans.position);
            mTrans.eulerAngles = new Vector3(mTrans.eulerAngles.x, rot.eulerAngles.y, mTrans.eulerAngles.z);
        }
	}
	#endregion
}
