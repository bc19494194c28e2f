using UnityEngine;

/// <summary>
/// Component on a curtain prefab that the curtain manager drives: it is handed its manager once
/// the curtain is made, and told what the curtain looks at.
/// </summary>
public abstract class IPlayerCurtainCtrl : MonoBehaviour
{
    public abstract void Init(PlayerCurtainMgrBase mgr);

    public abstract void SetLookAtTarget(Transform target);
}
