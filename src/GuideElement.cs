/*
 * Base for the tutorial's balls and lines: Begin shows the element, End clears its index and
 * operator link and hides it, and the other hooks are empty for subclasses to fill.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class GuideElement : MonoBehaviour 
{
    public enum ElemType : byte
    {
        Ball = 0,
        Line,
    }

    private int   mElemIndex;
    private GuideOperator mElemOp;
    /// <summary>
    /// Subclasses override this; the base value is never set in this class, so it keeps the default
    /// Ball.
    /// </summary>
    public virtual ElemType Type { get; private set; }

    public int ElementIndex
    {
        get { return mElemIndex; }
        set { mElemIndex = value; }
    }

    public GuideOperator ElementOp
    {
        get { return mElemOp; }
        set { mElemOp = value; }
    }

    void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    { }


    public virtual void Begin()
    {
        gameObject.SetActive(true);
    }

    public virtual void End(BeatResultRank rank)
    {
        mElemIndex = 0;
        mElemOp = null;
        gameObject.SetActive(false);
    }

    public virtual void Enable()
    { }

    public virtual bool IsComplete
    {
        get { return false; }
    }

    public virtual void Reset()
    { }
}
