/*
 * Base for the elements a TranditionalOperator plays. Begin shows the element; End resets its
 * index and operator and hides it. Subclasses supply the type, completion and FSM behavior.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class TranditionalElement : MonoBehaviour
{
    public enum ElemType : byte
    {
        Ball = 0,
        Line,
    }

    private int mElemIndex = 0;
    private TranditionalOperator mElemOp;

    /// <summary>
    /// Never set here, so it reads Ball (0) unless a subclass overrides it.
    /// </summary>
    public virtual ElemType Type { get; private set; }
    public int ElementIndex 
    {
        get { return mElemIndex; }
        set { mElemIndex = value; }
    }
    public TranditionalOperator ElementOp
    {
        get { return mElemOp; }
        set { mElemOp = value; }
    }

    /// <summary>
    /// Subclasses override OnAwake instead of Awake.
    /// </summary>
    void Awake()
    {
        OnAwake();
    }

    virtual public void OnAwake()
    {
    }

    virtual public void Begin()
    {
        gameObject.SetActive(true);
    }

    virtual public void End(BeatResultRank rank)
    {
        ElementIndex = 0;
        ElementOp = null;
        gameObject.SetActive(false);
    }

    virtual public void Enable()
    {
    }

    virtual public bool IsComplete
    {
        get { return false; }
    }

    virtual public void Reset()
    {
    }
}
