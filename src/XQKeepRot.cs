/*
 * Captures the world rotation in Awake and reapplies it after every frame's updates, so turning
 * the parent never rotates this object.
 */
using UnityEngine;

/// <summary>
/// 保持旋转信息（与父节点无关）
/// </summary>
/// <remarks>
/// 可用于更简易获取朝向屏幕方向
/// </remarks>
public class XQKeepRot : MonoBehaviour
{
    Transform	mTrans;
    Quaternion	mRot = Quaternion.identity;

    protected void Awake()
    {
        mTrans = transform;
        mRot = mTrans.rotation;
    }
	
    protected void LateUpdate()
    {
        mTrans.rotation = mRot;
    }
}
