/*
 * Runs one beat round's input targets: a base operator holds the presentation set and round
 * settings, and two subclasses handle either a single tap ball or a chain made of a ball followed
 * by lines that must be dragged through in order. Callers set the plain Ani/Sound pair or the
 * heart-beat Ani_HB/Sound_HB pair, plus OpStep and HasGuide, and register elements. Then they call
 * Enable, Prepare, feed press, drag and update events, and end with Finish(rank). Whenever both
 * pairs are set, the plain one is used and the heart-beat one is ignored. When HasGuide is set, a
 * hand sprite on the ball's Handle shows the player what to do, and it is hidden once the
 * operation completes or finishes.
 */
using PrideLor.Client.Common;
using UnityEngine;
using System.Collections.Generic;

public abstract class TranditionalOperator
{
    private CHeartBeatTraAni mAni_HB;
    private CHeartBeatSound mSound_HB;

    private CTranditionalAnimation mAni;
    private CTranditionalSound mSound;

    /// <summary>
    /// Passed to OpStepOver once the operation is completed, so the animation side knows which step
    /// ended.
    /// </summary>
    private int mOpStep;

    /// <summary>
    /// 是否存在引导提示
    /// </summary>
    private bool m_HasGuide;

    public CHeartBeatTraAni Ani_HB
    {
        get { return mAni_HB; }
        set
        {
            mAni_HB = value;
        }
    }

    public CHeartBeatSound Sound_HB
    {
        get { return mSound_HB; }
        set { mSound_HB = value; }
    }

    public CTranditionalAnimation Ani
    {
        get { return mAni; }
        set { mAni = value; }
    }
    public CTranditionalSound Sound
    {
        get { return mSound; }
        set { mSound = value; }
    }

    public int OpStep
    {
        get { return mOpStep; }
        set { mOpStep = value; }
    }

    public bool HasGuide
    {
        get { return m_HasGuide; }
        set { m_HasGuide = value; }
    }

    /// <summary>
    /// Both hooks default to doing nothing; only the multi-element operator overrides them.
    /// </summary>
    public virtual void OnElementDrag() { }
    public abstract void Enable();
    public abstract void Prepare();
    public abstract void Finish(BeatResultRank rank);
    public abstract void OnElementPress(TranditionalElement e, bool bPress);
    public virtual void OnUpdate() { }
}

/// <summary>
/// Drives exactly one element, which Enable and Finish treat as a TranditionalBall because they use
/// its Handle and transform.
/// </summary>
public class TranditionalSingleOp : TranditionalOperator
{
    private TranditionalElement mOpElem;

    /// <summary>
    /// Local offset of the guide hand relative to the ball for a tap gesture.
    /// </summary>
    private Vector3 ballHandleLocalPosition = new Vector3(90f, -80f, -4f);
    /// <summary>
    /// Setting an element gives it index 0 and points it back at this operator; a null value is
    /// stored without wiring anything.
    /// </summary>
    public TranditionalElement OpElement
    {
        get { return mOpElem; }
        set
        {
            mOpElem = value;
            if (mOpElem != null)
            {
                mOpElem.ElementIndex = 0;
                mOpElem.ElementOp = this;
            }
        }
    }
    
    /// <summary>
    /// With a guide, the hand is shown with its sprite animation running in place, and its parent
    /// is reset to the origin so no offset is left from earlier use.
    /// </summary>
    public override void Enable()
    {
        mOpElem.Enable();
        TranditionalBall elem = (TranditionalBall)mOpElem;
        if (HasGuide)
        {
            elem.Handle.transform.localPosition = ballHandleLocalPosition;
            elem.Handle.gameObject.SetActive(true);
            UISpriteAnimation anim = elem.Handle.GetComponent<UISpriteAnimation>();
            anim.enabled = true;
            elem.Handle.transform.parent.localPosition = Vector3.zero;
        }
    }

    public override void Prepare()
    {
        mOpElem.Begin();
    }

    /// <summary>
    /// The guide is hidden before the element ends, and the end effect then plays at the ball's
    /// position; both Miss and None take the failure effect, and every other rank takes the success
    /// effect.
    /// </summary>
    public override void Finish(BeatResultRank rank)
    {
        TranditionalBall ball = mOpElem as TranditionalBall;
        if (HasGuide)
        {
            ball.Handle.gameObject.SetActive(false);
        }

        mOpElem.End(rank);
        if (rank == BeatResultRank.Miss || rank == BeatResultRank.None)
        {
            if (Ani != null)
            {
                Ani.PlayEndFailure(ball.transform.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndFailure(ball.transform.position);
            }
        }
        else
        {
            if (Ani != null)
            {
                Ani.PlayEndSuccess(ball.transform.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndSuccess(ball.transform.position);
            }
        }
    }

    /// <summary>
    /// Releases are ignored. Every press plays the hit sound, but completion is only reported once
    /// the ball says IsComplete, so a ball needing several presses reports OpStepOver on the last
    /// one.
    /// </summary>
    public override void OnElementPress(TranditionalElement e, bool bPress)
    {
        if (!bPress)
        {
            return;
        }
        TranditionalBall ball = e as TranditionalBall;
        if (Sound != null)
        {
            Sound.OnBallHit();
        }
        else if (Sound_HB != null)
        {
            Sound_HB.OnBallHit();
        }

        if (ball.IsComplete)
        {
            if (HasGuide)
            {
                ball.Handle.gameObject.SetActive(false);
            }
            if (Ani != null)
            {
                Ani.OpStepOver(OpStep);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.OpStepOver(OpStep);
            }
        }
    }
}

/// <summary>
/// Elements are kept in the order they were added, and each one's ElementIndex equals its list
/// position; the guide code expects element 0 to be the ball and element 1 to be a line.
/// </summary>
public class TranditionalMultiOp : TranditionalOperator
{
    /// <summary>
    /// Position in the guide hand's repeating 0.8 second cycle.
    /// </summary>
    float m_fTime = 0;
    private List<TranditionalElement> mOpElements = new List<TranditionalElement>();
    private Vector3 lineHandleLocalPosition = new Vector3(40f, -25f, -4f);
    /// <summary>
    /// Index of the furthest element the player has reached; it moves forward only while the touch
    /// is dragged onto line end points.
    /// </summary>
    private int mElemStep = -1;//-1表示还没开始

    /// <summary>
    /// Start and end of the hand's slide, in the ball's local space; Enable recomputes m_des from
    /// the first line's end point.
    /// </summary>
    Vector3 m_Src = new Vector3(0f, 0f, 0f);
    Vector3 m_des = new Vector3(1f, 1f, 1f);

    public TranditionalMultiOp()
    {
    }
    
    /// <summary>
    /// Resets every element and drops the progress back to "not started", so the player has to
    /// press the ball again.
    /// </summary>
    private void OpFailure()
    {
        Reset();
        mElemStep = -1;
    }

    /// <summary>
    /// The sprite animation is switched off here because OnUpdate sets the hand's frames itself.
    /// </summary>
    public override void Enable()
    {
        foreach (TranditionalElement e in mOpElements)
        {
            e.Enable();
        }
        m_fTime = 0f;
        if (HasGuide)
        {
            TranditionalBall ball = (TranditionalBall)mOpElements[0];
            ball.Handle.transform.localPosition = lineHandleLocalPosition;
            ball.Handle.gameObject.SetActive(true);
            UISpriteAnimation anim = ball.Handle.GetComponent<UISpriteAnimation>();
            anim.enabled = false;
            TranditionalLine line = (TranditionalLine)mOpElements[1];
            m_des = ball.transform.InverseTransformPoint(line.EndPosition.position);
        }
        
    }
    
    /// <summary>
    /// Each 0.8 s cycle goes: up to 0.04 s the idle frame with the hand parked at m_Src, then frame
    /// 0000 until 0.1 s, then frame 0001 until 0.24 s, then a slide. During the slide the lerp
    /// factor is (t-0.16)/0.3, which is about 0.27 at 0.24 s and reaches 1 at 0.46 s. Vector3.Lerp
    /// clamps the factor, so the hand stays at m_des until the cycle wraps.
    /// </summary>
    public override void OnUpdate()
    {
        if (HasGuide)
        {
            TranditionalBall ball = (TranditionalBall)mOpElements[0];
            m_fTime += Time.deltaTime;
            if (m_fTime >= 0.8f)
            {
                m_fTime = 0f;
            }
            else if (m_fTime > 0.24f)
            {
                TweenMoveto((m_fTime - 0.16f) / 0.3f, m_Src, m_des);
            }
            else if (m_fTime > 0.18f)
            {
                ball.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.1f)
            {
                ball.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.04f)
            {
                ball.Handle.spriteName = "shouzhi0000";
            }
            else
            {
                
                ball.Handle.spriteName = "shouzhi";
                ball.Handle.transform.parent.localPosition = m_Src;
            }
        }
    }

    /// <summary>
    /// Moves the Handle's parent rather than the Handle itself, so the hand's own offset from
    /// lineHandleLocalPosition is kept.
    /// </summary>
    private void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
        TranditionalBall ball = (TranditionalBall)mOpElements[0];
        ball.Handle.transform.parent.localPosition = Vector3.Lerp(src, des, time);
    }

    /// <summary>
    /// Resets only the elements; mElemStep is left unchanged, and OpFailure is what clears it.
    /// </summary>
    public void Reset()
    {
        foreach (TranditionalElement e in mOpElements)
        {
            e.Reset();
        }
    }

    public override void Prepare()
    {
        foreach (TranditionalElement e in mOpElements)
        {
            e.Begin();
        }
    }

    /// <summary>
    /// Only Miss takes the failure effect here, while None falls into the success branch. Each
    /// effect plays twice: once at the ball and once at the end point of element 1.
    /// </summary>
    public override void Finish(BeatResultRank rank)
    {
        foreach (TranditionalElement e in mOpElements)
        {
            e.End(rank);
        }
        TranditionalBall ball = (TranditionalBall)mOpElements[0];
        if (HasGuide)
        {
            ball.Handle.gameObject.SetActive(false);
        }
        TranditionalLine line = (TranditionalLine)mOpElements[1];
        if (rank == BeatResultRank.Miss)
        {
            if (Ani != null)
            {
                Ani.PlayEndFailure(ball.transform.position);
                Ani.PlayEndFailure(line.EndPosition.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndFailure(ball.transform.position);
                Ani_HB.PlayEndFailure(line.EndPosition.position);
            }
        }
        else
        {
            if (Ani != null)
            {
                Ani.PlayEndSuccess(ball.transform.position);
                Ani.PlayEndSuccess(line.EndPosition.position);
            }
            else if (Ani_HB != null)
            {
                Ani_HB.PlayEndSuccess(ball.transform.position);
                Ani_HB.PlayEndSuccess(line.EndPosition.position);
            }
        }
        
    }

    /// <summary>
    /// The chain starts only when element 0 is pressed down while the chain is idle and that
    /// element is a Ball; every other press is ignored.
    /// </summary>
    public override void OnElementPress(TranditionalElement e, bool bPress)
    {
        if (bPress && mElemStep == -1 &&
            e == mOpElements[0] &&
            e.Type == TranditionalElement.ElemType.Ball)
        {
            mElemStep = 0;
        }
    }

    /// <summary>
    /// Runs only while the chain is started and not finished. The hovered object comes from NGUI's
    /// current touch: the line body or ball keeps the progress, a line end point may advance it,
    /// and anything else or nothing at all calls OpFailure.
    /// </summary>
    public override void OnElementDrag()
    {
        if (mElemStep >= 0 && mElemStep < mOpElements.Count - 1)
        {
            GameObject go = UICamera.currentTouch.current;
            if (go != null)
            {
                if (go.name == "LineBody" || go.name == "Ball")
                {
                    Vector3 position = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                    position = UICamera.currentCamera.ScreenToWorldPoint(position);
                }
                else if (go.name == "LineEndPoint")
                {
                    TranditionalElement ele = go.transform.parent.GetComponent<TranditionalElement>();
                    if (ele != null)
                    {
                        if (mElemStep < ele.ElementIndex)
                        {
                            for (int index = mElemStep + 1; index <= ele.ElementIndex; ++index)
                            {
                                TranditionalLine tmp2 = mOpElements[index] as TranditionalLine;
                                if (tmp2 != null)
                                {
                                    tmp2.Accomplish();
                                }
                            }
                             mElemStep = ele.ElementIndex;
                        }
                        // The entry guard keeps the step below the last index, so this is true
                        // only right after an advance, and OpStepOver fires once per chain.
                        if (mElemStep == mOpElements.Count - 1)
                        {
                            if (HasGuide)
                            {
                                TranditionalBall ball = (TranditionalBall)mOpElements[0];
                                ball.Handle.gameObject.SetActive(false);
                            }
                            if (Ani != null)
                            {
                                Ani.OpStepOver(OpStep);
                            }
                            else if (Ani_HB != null)
                            {
                                Ani_HB.OpStepOver(OpStep);
                            }
                        }
                    }
                    else
                    {
                        OpFailure();
                    }
                }
                else
                {
                    OpFailure();
                }
            }
            else
            {
                OpFailure();
            }
        }
    }

    /// <summary>
    /// The order of the AddElement calls defines the order of the chain, because the drag logic
    /// compares ElementIndex with list positions.
    /// </summary>
    public void AddElement(TranditionalElement elem)
    {
        elem.ElementIndex = mOpElements.Count;
        elem.ElementOp = this;
        mOpElements.Add(elem);
    }
}
