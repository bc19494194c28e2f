using UnityEngine;

/// <summary>
/// One state panel of a transform card; the card shows the panel whose State matches its own.
/// </summary>
public abstract class UITransformItemState : MonoBehaviour
{
    public enum EState
    {
        Basic,
        Power,
        Condition,
        Other,
    }

    public abstract EState State { get; }

    /// <summary>
    /// Alpha the card gives its widgets while this panel shows.
    /// </summary>
    public virtual float AlphaValue
    {
        get { return 1f; }
    }

    public abstract void InitUI(TransformUIInfo info);

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void Release()
    {
    }
}
