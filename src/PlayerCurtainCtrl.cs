/*
 * Curtain component that passes a look-at target to its serialized XQLookAtForward and reports
 * animation-loop ends to the PlayerCurtainMgrBase given in Init.
 */
using UnityEngine;

public class PlayerCurtainCtrl : IPlayerCurtainCtrl
{
    [SerializeField]
    private XQLookAtForward m_XQLookAtForward;

    /// <summary>
    /// 幕布碰撞盒
    /// </summary>
    [SerializeField]
    private BoxCollider m_Collider;


    private PlayerCurtainMgrBase mCurtainMgr;

    public override void Init(PlayerCurtainMgrBase mgr)
    {
        mCurtainMgr = mgr;
        // A null manager is still stored, but the collider's current enabled state is left
        // unchanged.
        if (mgr != null)
        {
            EnableCollider(mgr.EnableCollider);
        }
    }

    /// <summary>
    /// 设置看向特写
    /// </summary>
    public override void SetLookAtTarget(Transform target)
    {
        if (m_XQLookAtForward != null)
        {
            m_XQLookAtForward.LookTarget = target;
        }
    }

    /// <summary>
    /// Not called in this class; its AnimationEvent parameter suits an animation event that names
    /// it, and such an event then reaches the manager.
    /// </summary>
    private void OnAniLoopEnd(AnimationEvent e)
    {

        if (mCurtainMgr != null)
        {
            mCurtainMgr.OnAniEnd();
        }
    }

    /// <summary>
    /// 打开碰撞盒
    /// </summary>
    private void EnableCollider(bool enable)
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = enable;
        }
    }
}
