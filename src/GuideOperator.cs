/*
 * Input operators for the tutorial's dance steps. Each operator owns one or more GuideElement
 * objects, which report presses back through OnElementPress, and tells its GuideAnimation through
 * OpStepOver(OpStep) once its step is completed. GuideSingleOp wraps one ball that counts as done
 * when the ball reports IsComplete. GuideMultiOp holds an ordered list, a ball first and then
 * lines, and follows a press on the ball through drags over each line's end point, resetting
 * everything if the touch is released or leaves the path. Elements must be attached before Enable,
 * Prepare and Finish are called, and Finish uses Ani without a null check.
 */
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// terse note:操作符抽象父类
/// </summary>
public abstract class GuideOperator
{
    private GuideAnimation mAni;	// 动画系统
    private GuideSound mSound;      //音效系统
    private int mOpStep;            // 操作符序号
    /// <summary>
    /// When true, the operator shows and animates a hand hint on the first ball.
    /// </summary>
    private bool m_HasGuide = false;


    // 这是现阶段所需要的操作类型但不局限于现在，以后如果添加其他操作类型只需要添加相应的子类即可
    // 操作元素不仅可以拖拉球体，还可以拖线条，只需继承第二层的 GuideMultiOp 类型即可

	/// <summary>
	/// Enable this instance.
	/// </summary>
	public abstract void Enable();
    /// <summary>
    /// Prepare this instance.
    /// </summary>
	public abstract void Prepare();
    /// <summary>
    /// Finish the specified rank.
    /// </summary>
	public abstract void Finish(BeatResultRank rank);

    /// <summary>
    /// terse note:事件派发函数，由最底层元素直接调用通知最上层操作符
    /// </summary>
    /// <param name="e"></param>
    /// <param name="bPress"></param>
    public abstract void OnElementPress(GuideElement e, bool bPress);

    public GuideAnimation Ani
    {
        get { return mAni; }
        set { mAni = value; }
    }

    public GuideSound Sound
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

    public virtual void OnElementDrag()
    {
    }

    public virtual void OnUpdate()
    {
    }
}

/// <summary>
/// terse note:单一操作符（控制单一舞步元素，云片球）
/// </summary>
public class GuideSingleOp : GuideOperator
{
    private GuideElement mOpElem;   // 唯一的操作元素

    /// <summary>
    /// Gets or sets the op element.
    /// </summary>
    /// <value>
    /// The op element.
    /// </value>
    public GuideElement OpElement
    {
        get { return mOpElem; }
        set
        {
            mOpElem = value;
            // Assigning an element also sets its index to 0 and points it back at this operator,
            // so its press events reach OnElementPress.
            if (mOpElem != null)
            {
                mOpElem.ElementIndex = 0;
                mOpElem.ElementOp = this;
            }
        }
    }

    public override void Enable()
    {
        mOpElem.Enable();

        // 取消待按钮闪烁效果,之后通过帧动画来表示此球需要点击操作
        GuideBall ball = (GuideBall)mOpElem;
        // The element must be a GuideBall, or the cast above throws; with the hint on, the
        // handle's sprite animation runs and its parent is moved back to the ball's origin.
        if (HasGuide)
        {
            ball.Handle.gameObject.SetActive(true);
            UISpriteAnimation sa = ball.Handle.GetComponent<UISpriteAnimation>();
            sa.enabled = true;
            ball.Handle.transform.parent.localPosition = Vector3.zero;
        }
    }

    public override void Prepare()
    {
        mOpElem.Begin();
    }

    public override void Finish(BeatResultRank rank)
    {
        // The element is expected to be a GuideBall here too; Ani must already be set because it
        // is used without a null check.
        GuideBall aBall = mOpElem as GuideBall;
        if (HasGuide)
        {
            aBall.Handle.gameObject.SetActive(false);
        }

        mOpElem.End(rank);
        // A Miss plays the failure effect at the ball's position; any other rank plays the success
        // effect.
        if (rank == BeatResultRank.Miss)
        {
            Ani.PlayEndFailure(aBall.transform.position);
        }
        else
        {
            Ani.PlayEndSuccess(aBall.transform.position);
        }
    }


    //--------------------事件派发回调接口--------------------//

    /// <summary>
    /// terse note:接收事件通知
    /// </summary>
    /// <param name="e"></param>
    /// <param name="bPress"></param>
    public override void OnElementPress(GuideElement e, bool bPress)
    {
        if (bPress)
        {
            // ring button hit effect
            GuideBall ball = e as GuideBall;
            // The hit sound plays on every press, but only a press that leaves the ball IsComplete
            // hides the hint and ends the step.
            if (Sound != null)
            {
                Sound.OnBallHit();
            }
            if (ball.IsComplete)
            {
                if (HasGuide)
                {
                    ball.Handle.gameObject.SetActive(false);
                }

                // 如果动画系统不为空的话就通知下一操作步骤
                if (Ani != null)
                {
                    Ani.OpStepOver(OpStep);
                }
            }
        }
    }
}

/// <summary>
/// terse note:复合操作符（控制多元素舞步操作）
/// </summary>
public class GuideMultiOp : GuideOperator
{
    private float m_fTime;                  // 计时器，用来实现手指点击的特效   
    private System.Collections.Generic.List<GuideElement> mOpElements = new System.Collections.Generic.List<GuideElement>(); // 操作元素

    private int mElemStep = -1;     // 当前元素在复合操作符中的序列，初始值设为-1，确保只有按下球后才会开始去跳转状态机

    Vector3 m_Src = new Vector3(0, 0, 0);     // 滑动开始位置
    Vector3 m_des = new Vector3(1, 1, 1);     // 滑动结束位置

    /// <summary>
    /// terse note:操作失败结果处理
    /// </summary>
    private void OpFailure()
    {
        // 操作失败后需要重置声明的所有操作元素
        Reset();

        // Going back to -1 means a new press on the first ball is needed before drags count again.
        mElemStep = -1;
    }

    public override void Enable()
    {
        for (int i = 0, cnt = mOpElements.Count; i < cnt; i++)
        {
            mOpElements[i].Enable();
        }
        // 设置滑动开始的初始位置
        m_fTime = 0;
        // With the hint on, element 0 must be a GuideBall and element 1 a GuideLine; the line's
        // end point is converted into the ball's local space so the hand can slide from the ball
        // toward it. The sprite animation is turned off because OnUpdate sets the frames itself.
        if (HasGuide)
        {
            GuideBall aBall = (GuideBall)mOpElements[0];
            aBall.Handle.gameObject.SetActive(true);
            UISpriteAnimation sa = aBall.Handle.GetComponent<UISpriteAnimation>();
            sa.enabled = false;

            // 设置滑动结束位置
            GuideLine aLine = (GuideLine)mOpElements[1];
            m_des = aBall.transform.InverseTransformPoint(aLine.EndPosition.position);
        }
    }

    /// <summary>
    /// Updates this instance.
    /// </summary>
    public override void OnUpdate()
    {
        // The hint runs on a 0.8 second cycle kept in m_fTime: up to 0.04 s the hand sits at
        // m_Src, then the sprite frames change, and after 0.24 s it slides toward m_des.
        if (HasGuide)
        {
            GuideBall aBall = (GuideBall)mOpElements[0];

            m_fTime += Time.deltaTime;

            if (m_fTime >= 0.8f)
            {
                m_fTime = 0f;
            }
            else if (m_fTime > 0.24f)
            {
                // Lerp factor (t-0.2)/0.3: at t=0.35 it is 0.5, halfway; at t=0.5 it reaches 1,
                // and Vector3.Lerp clamps larger values, so the hand stays at m_des until the
                // cycle wraps at 0.8.
                TweenMoveto((m_fTime - 0.2f) / 0.3f, m_Src, m_des);
            }
            else if (m_fTime > 0.18f)
            {
                aBall.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.1f)
            {
                aBall.Handle.spriteName = "shouzhi0001";
            }
            else if (m_fTime > 0.04f)
            {
                aBall.Handle.spriteName = "shouzhi0000";
            }
            else
            {
                aBall.Handle.spriteName = "shouzhi";

                // 回到最初的位置
                aBall.Handle.transform.parent.localPosition = m_Src;
            }


        }
    }

    void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
        GuideBall aBall = (GuideBall)mOpElements[0];

        aBall.Handle.transform.parent.localPosition = Vector3.Lerp(src, des, time);
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset()
    {
        // Resets each element; unlike OpFailure, it leaves mElemStep unchanged.
        for (int i = 0, cnt = mOpElements.Count; i < cnt; i++)
        {
            mOpElements[i].Reset();
        }
    }

    /// <summary>
    /// Prepare this instance.
    /// </summary>
    public override void Prepare()
    {
        for (int i = 0, cnt = mOpElements.Count; i < cnt; i++)
        {
            mOpElements[i].Begin();
        }
    }

    /// <summary>
    /// Finish the specified rank.
    /// </summary>
    /// <param name='rank'>
    /// Rank.
    /// </param>
    public override void Finish(BeatResultRank rank)
    {
        // Ends every element with the rank, then plays the result effect at both the ball and the
        // line end, so elements 0 and 1 must be a GuideBall and a GuideLine.
        for (int i = 0, cnt = mOpElements.Count; i < cnt; i++)
        {
            mOpElements[i].End(rank);
        }

        GuideBall aBall = (GuideBall)mOpElements[0];
        if (HasGuide)
        {
            aBall.Handle.gameObject.SetActive(false);
        }
        GuideLine aLine = (GuideLine)mOpElements[1];
        if (rank == BeatResultRank.Miss)
        {
            Ani.PlayEndFailure(aBall.transform.position);
            Ani.PlayEndFailure(aLine.EndPosition.position);
        }
        else
        {
            Ani.PlayEndSuccess(aBall.transform.position);
            Ani.PlayEndSuccess(aLine.EndPosition.position);
        }
    }

    #region 事件派发回调接口
    /// <summary>
    /// terse note:复合操作符元素事件派发回调接口，下一层只需要把自己的状态传递就可以完成功能切换
    /// </summary>
    /// <param name="e"></param>
    /// <param name="bPress"></param>
    public override void OnElementPress(GuideElement e, bool bPress)
    {
        if (bPress)
        {
            // A sequence starts only from a press on the first element when it is a ball; other
            // presses, or presses while a sequence runs, change nothing.
            if (mElemStep == -1 && e == mOpElements[0] && e.Type == GuideElement.ElemType.Ball)
            {
                mElemStep = 0;
            }
        }
        else
        {
            // Releasing after a start but before the last element is reached fails the operation;
            // releasing at the last element or before any start is ignored.
            if (mElemStep >= 0 && mElemStep != mOpElements.Count - 1)
            {
                OpFailure();
            }
        }
    }

    public override void OnElementDrag()
    {
        // Drags count only between the start press and completion; once mElemStep is the last
        // index, further drags are ignored.
        if (mElemStep >= 0 && mElemStep < mOpElements.Count - 1)
        {
            GameObject current = UICamera.currentTouch.current;
            if (current != null)
            {
                // While the pointer is over a line body or the ball, the drag simply continues.
                if (current.name == "LineBody" || current.name == "Ball")
                {
                    Vector3 p = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                    p = UICamera.currentCamera.ScreenToWorldPoint(p);
                    return;
                }
                else if (current.name == "LineEndPoint")
                {
                    // The end point's parent carries the GuideElement whose ElementIndex shows how
                    // far the drag has reached.
                    GuideElement e = current.transform.parent.GetComponent<GuideElement>();
                    if (e != null)
                    {
                        // 正常状态下指针一次性最多只能拖过一条线
                        if (mElemStep < e.ElementIndex)
                        {
                            // Every GuideLine after the old step up to the reached index is
                            // accomplished, e.g. elements [ball, line, line] at step 0 with the
                            // pointer on element 2's end point accomplish both lines and set the
                            // step to 2, the last index.
                            for (int i = mElemStep + 1; i <= e.ElementIndex; i++)
                            {
                                GuideLine line = mOpElements[i] as GuideLine;
                                if (line != null)
                                {
                                    line.Accomplish();
                                }
                            }
                            mElemStep = e.ElementIndex;
                        }
                        // Reaching the last index completes the operator: the hint is hidden and
                        // the animation is told that this OpStep is over.
                        if (mElemStep == mOpElements.Count - 1)
                        {
                            if (HasGuide)
                            {
                                GuideBall aBall = (GuideBall)mOpElements[0];
                                aBall.Handle.gameObject.SetActive(false);
                            }
                            // 如果动画系统不为空的话就通知下一操作步骤
                            if (Ani != null)
                            {
                                Ani.OpStepOver(OpStep);
                            }
                        }
                        // An end point at or behind the current step returns here without failing.
                        return;
                    }
                }
            }

            // A pointer over nothing, or over any other object, fails the drag and resets every
            // element.
            OpFailure();
        }
    }
    #endregion

    /// <summary>
    /// terse note:添加复合操作元素
    /// </summary>
    /// <param name="elem"></param>
    public void AddElement(GuideElement elem)
    {
        // Indexes follow insertion order, so the ball must be added first and the lines in the
        // order they are dragged.
        elem.ElementIndex = mOpElements.Count;
        elem.ElementOp = this;
        mOpElements.Add(elem);
    }
}
