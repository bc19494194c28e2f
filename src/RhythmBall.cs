/*
 * Gives a ball object its gameplay behaviour by building a CRhythmOperator that matches its
 * serialized RhythmBallType and forwarding width, highlight and reset calls to both that operator
 * and the RhythmBallBase visual. BeatPos and BeatParentLocalPos return a snapshot taken by
 * SaveBeatDownPos until ResetData clears it, and live transform values otherwise. CreateOperator
 * has to run before BallOperator returns anything, and OnDestroy drops the operator's completion
 * callback along with the reference.
 */
using UnityEngine;

public class RhythmBall:MonoBehaviour
{
    [SerializeField]
    private RhythmBallType m_BallType;

    [SerializeField]
    private RhythmBallBase m_Ball;

    /// <summary>
    /// Set from outside through IsKeyBall and cleared again by ResetData.
    /// </summary>
    private bool mKeyBall = false;
    private int mBallCount = 0;

    /// <summary>
    /// True from SaveBeatDownPos until ResetData, and chooses snapshot or live values in both
    /// position getters.
    /// </summary>
    private bool mHasCheckPos = false;

    private Vector3 m_BeatPosition = Vector3.zero;  // 节拍位置
    private Vector3 m_BeatParentLocalPos = Vector3.zero;

    private CRhythmOperator m_Operator;

    public RhythmBallType BallType
    {
        get { return m_BallType; }
    }
    #region tymode

    public bool IsKeyBall
    {
        set{mKeyBall = value;}
        get{return mKeyBall;}
    }

    public bool IsValidBall()
    {
        return CRhythmBallType.IsValid(m_BallType);
    }

    public int BallCount
    {
        get{return mBallCount;}
    }

    public CRhythmOperator BallOperator
    {
        get{return m_Operator;}
    }
    #endregion

    /// <summary>
    /// If the ball moves after SaveBeatDownPos, this still returns the world position from the
    /// moment of the save.
    /// </summary>
    public Vector3 BeatPos
    {
        get
        {
            if(mHasCheckPos){
                return m_BeatPosition;
            }
            return transform.position;
        }
    }

    public Vector3 BeatParentLocalPos
    {
        get
        {
            if(mHasCheckPos){
                return m_BeatParentLocalPos;
            }
            // Without a snapshot this reads the parent transform, so the ball must have a parent.
            return transform.parent.localPosition;
        }
    }
    
    /// <summary>
    /// Clearing mHasCheckPos here makes the position getters follow the transform again; the
    /// operator is skipped when CreateOperator never ran or failed.
    /// </summary>
    public void ResetData()
    {
        #region tymode
        mKeyBall = false;
        mHasCheckPos = false;
        #endregion
        if(m_Operator != null){
            m_Operator.InitData();
        }
        if(m_Ball != null){
            m_Ball.OnResetAnimation();
        }
    }

    /// <summary>
    /// Creates the operator.
    /// </summary>
    public bool CreateOperator()
    {
        // Any earlier operator is replaced, and the result is false whenever the factory returns
        // null.
        m_Operator = CreateOperatorByBallType(this);
        return (m_Operator != null);
    }

    /// <summary>
    /// Returns null and logs for a null ball or a type CRhythmBallType.IsValid rejects; otherwise
    /// each handled type gets its own operator class bound to the ball.
    /// </summary>
    public static CRhythmOperator CreateOperatorByBallType(RhythmBall ball)
    {
        if(null == ball){
            Debug.LogError("CreateOperatorByBallType error : ball is null.");
            return null;
        }
        RhythmBallType ballType = ball.BallType;
        if(!CRhythmBallType.IsValid(ballType)){
            Debug.LogError("CreateOperatorByBallType error : Invalid type of ball." + ballType.ToString());
            return null;
        }

        CRhythmOperator op = null;
        switch(ballType){
        case RhythmBallType.Click:
            op = new CRhythmOperatorClick(ball);
            break;
        case RhythmBallType.DoubleClick:
            op = new CRhythmOperatorDoubleClick(ball);
            break;
        case RhythmBallType.BevelTR:
            op = new CRhythmOperatorBevelTR(ball);
            break;
        case RhythmBallType.BevelBL:
            op = new CRhythmOperatorBevelBL(ball);
            break;
        case RhythmBallType.LongPress:
            op = new CRhythmOperatorLongPress(ball);
            break;
        case RhythmBallType.DoubleLongPress:
            op = new CRhythmOperatorDoubleLongPress(ball);
            break;
        case RhythmBallType.SlideByArc:
            op = new CRhythmOperatorSlideByArc(ball);
            break;
        case RhythmBallType.Batter:
            op = new CRhythmOperatorBatter(ball);
            break;
        // A type that passes IsValid but has no case here also yields null.
        default:
            Debug.LogError("CreateOperatorByBallType error : no create type of ball." + ballType.ToString());
            break;
        }
        return op;
    }

    /// <summary>
    /// The same unscaled width goes to the visual and to the operator, and a missing one is
    /// skipped.
    /// </summary>
    public void ChangeBallWidth(float fBallWidth)
    {
        if(m_Ball != null){
            m_Ball.OnChangeBallWidth(fBallWidth);
        }
        if(BallOperator != null){
            BallOperator.SetBallWidth(fBallWidth);
        }
    }

    public void SetBallCount(int ballCount)
    {
        this.mBallCount = ballCount;
    }

    public void SaveBeatDownPos()
    {
        mHasCheckPos = true;
        this.m_BeatPosition = this.transform.position;
        // Stores the parent's local position next to the ball's world position so both getters
        // stay consistent.
        this.m_BeatParentLocalPos = this.transform.parent.transform.localPosition;
    }

    void OnDestroy()
    {
        if(m_Operator != null){
            m_Operator.callBackOperatorOver = null;
        }
        m_Operator = null;
    }
    #region tymode
    public void OnPlayHighLightAni()
    {
        if(m_Ball != null){
            m_Ball.OnPlayHighLightAni();
        }
    }
    #endregion
}
