/*
 * Runs a slider note whose head ball travels along a chain of link lines and points.
 * PrepareGameObject builds the chain from 2D positions, and must run before ReInitOsuOp, because
 * PlayBeginAni peeks a queue that Queue<T> throws on when empty. OnUpdate first grows the links
 * one after another (the spread). It then plays the ring and moves the head along the chain once
 * pressed, or fails once Duration passes unpressed. While moving, it samples each frame how far
 * the drag mask is from the head, and each finished segment's average sets its rank. After a fail,
 * the object releases itself once MoveBall has consumed every point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;  //for BeatResultRank enum

public class CSuperOsuBrokenSliderMono : CSuperOsuOpBaseMono
{
    [SerializeField] private Transform m_Head;                      //the head ball
    [SerializeField] private GameObject m_Tail;                     //the tail ball
    [SerializeField] private GameObject m_LinkPrefab;               //the line
    [SerializeField] private GameObject m_LinkPointPrefab;          //the point
    [SerializeField] private Transform m_TouchGo;                   //the "drag mask"

    [SerializeField] private UISprite m_SpriteHead;                 //the head res
    [SerializeField] private UISprite m_SpriteTail;                 //the tail res
                                     
    [SerializeField] private GameObject m_EffectPoint;              //orange shadow
    [SerializeField] private GameObject m_EffectLastPoint;          //yellow shadow
    [SerializeField] private GameObject m_EffectTail;               //tail point effect

    /// <summary>
    /// Data for one link during the spread: m_Length is the link's full x scale, and
    /// m_PrePoint/m_NextPoint are the ends it slides between while growing.
    /// </summary>
    private class OsuLink
    {
        public float m_Length;                  //link length
        public Vector3 m_Pos;                   //link pos
        public Transform m_Trans;               //link transform
        public Transform m_PrePoint;            //the previous point
        public Transform m_NextPoint;           //the next point

        public OsuLink()
        {
        }

        /// <summary>
        /// Sets only the x scale; PlayBeginAni passes m_AddLinkLength so every link starts at its
        /// minimum length.
        /// </summary>
        public void Init(float initLength)
        {
            Vector3 tempScale = m_Trans.localScale;
            tempScale.x = initLength;
            m_Trans.localScale = tempScale;
        }
    }

    //-------------------------------SPREAD---------------------------//
    private Queue<GameObject> m_LinkQueue = new Queue<GameObject>();        //all the links
    /// <summary>
    /// Holds the same objects as the spread point queue, with m_Tail last; MoveBall dequeues it in
    /// step with m_LinkQueue, one point per link.
    /// </summary>
    private Queue<GameObject> m_LinkPointQueue = new Queue<GameObject>();   //all the points
    private Queue<OsuLink> m_SpreadLinkQueue = new Queue<OsuLink>();        //the links to be spread
    private Queue<GameObject> m_SpreadLinkPointQueue = new Queue<GameObject>();//the points to be spread

    private bool m_bPress;

    /// <summary>
    /// Starts at zero, the same origin PrepareGameObject measures the first link from, so the first
    /// move direction points from the local origin to the first point.
    /// </summary>
    private Vector3 m_PreLinkPointPos = Vector3.zero;   //the previous point pos(we need it to calculate link direction)
    private Transform m_CurLink;                        //the current link
    private Transform m_CurLinkPoint;                   //the current point
    /// <summary>
    /// CalcSliderRank also overwrites this with the averaged drag distance.
    /// </summary>
    private float m_Distance;                      //the distance of m_TouchGo and m_HeadGo
    private Vector3 m_RootScale = Vector3.zero;         //root scale

    private bool m_InBeginAni;                          //is in beginAni
    private OsuLink m_CurSpreadLink;                    //the link which spread now
    private Vector3 m_CurDir = Vector3.zero;            //the current moving dir
    private Vector3 m_CurLinkScale = Vector3.one;
    private Vector3 m_TouchGoPos = Vector3.zero;        //m_TouchGo pos

    /// <summary>
    /// Minimum x scale of any link. It is added to every link length so neighbouring links overlap,
    /// and it is the lower clamp in SpreadBall and MoveBall.
    /// </summary>
    private float m_AddLinkLength = 25f;            //the factor making link connect with each other
    private float m_MoveSpeed = 350;                //move speed
    private float m_SpreadSpeed;                    //spread speed

    private bool m_PlayRing;

    private float m_SpreadTime;
    /// <summary>
    /// Counts SetDir calls; MoveBall only applies the drag-ignore window while this equals 1.
    /// </summary>
    private float m_MoveRound;
    private float m_IngoreDragTime;
    private bool m_IngoreDrag;
    private bool m_bStartMoveBall;
    private bool m_bHasFail;
    private bool m_bHasRelease;
    private bool m_HasDrag;
    private float m_UIRootScale = 1f;
    /// <summary>
    /// float.MaxValue keeps the ring, timeout and release checks in OnUpdate off until ReInitOsuOp
    /// supplies the real offset.
    /// </summary>
    private float m_OffsetTime = float.MaxValue;
    private List<float> m_DragDistanceList = new List<float>();

    //------------------------------REINIT----------------------------//

    public override void ReInitOsuOp(bool HasGuide, float foffset)
    {
        base.ReInitOsuOp(HasGuide, foffset);

        m_Ring.OnReset();
        m_OffsetTime = foffset;
        // Lowers Factor by the spread time given to PrepareGameObject, shifting every Factor
        // threshold checked in OnUpdate by that amount.
        Factor -= m_SpreadTime;
        gameObject.SetActive(true);
        m_bPress = false;
        m_bStartMoveBall = false;

        m_EffectPoint.SetActive(false);
        m_EffectLastPoint.SetActive(false);
        m_EffectTail.SetActive(false);

        m_PlayRing = false;
        m_bHasRelease = false;
        m_bHasFail = false;

        // Relies on the link queues filled by PrepareGameObject.
        PlayBeginAni();
    }

    //------------------------------UPDATE====------------------------//
    public override void OnUpdate()
    {
        if (m_InBeginAni)
        {
            // The spread length per second is scaled by frame time, so all links together take
            // about 90% of the spread time.
            SpreadBall(m_SpreadSpeed*Time.deltaTime);
        }

        if (Factor >= m_OffsetTime)
        {
            //----------------PLAY RING-----------------//
            if (!m_PlayRing)
            {
                m_Ring.Play(Factor);
                m_PlayRing = true;
            }

            //----------------BEGIN TO MOVE BALL-------------//
            if (Factor >= Duration && !m_bPress && !IsEnd)
            {
                // Unpressed past Duration: the ball is still set moving along the path, and
                // FailAndGray sets IsEnd so this branch runs only once.
                SetDir();
                m_bStartMoveBall = true;
                FailAndGray();
            }

            //-----------------BEGIN GUIDE-------------------//
            if (HasGuide && !BeginGuide)
            {
                if (Factor >= GuideBeginTime)
                {
                    BeginGuide = true;
                    if (m_Guide != null)
                        m_Guide.BeginGuide();
                }
            }

            //-------------------RELEASE------------------//
            if(m_bHasFail && m_LinkPointQueue.Count==0)
            {
                // Waits until MoveBall has dequeued every point, so a failed slider still plays
                // its ball run before it is released.
                m_MatchAni.ReleaseOperator(gameObject);
                gameObject.SetActive(false);
            }       
        }

        if (m_bStartMoveBall)
        {
            // Keeps running after a fail, which is what drains m_LinkPointQueue for the release
            // check above.
            MoveBall(m_MoveSpeed * Time.deltaTime);
        }

       
    }

    //-----------------------PRAPRE-------------------------//
    public void PrepareGameObject(List<Vector2> vec,float uiRootScale,float moveTime,float spreadTime)
    {
        m_UIRootScale = uiRootScale;
        m_RootScale = CommonFunc.GetRootScale(gameObject);
        m_SpreadTime = spreadTime;

        // An empty list logs and returns with all queues left empty.
        int count = vec.Count;
        if(count==0)
        {
            Debug.LogError("COsuBrokenSliderMono can not less one note");
            return;
        }

        //make sure one-one-responce
        if(CSuperOsuMatch.sAvaiableRect.width == 0 || CSuperOsuMatch.sAvaiableRect.height == 0)
        {
            // With a zero rect, GetReseptPos would put every point at the origin, so nothing is
            // built.
            Debug.LogError("CSuperOsuMatch.sAvaiableRect.width or CSuperOsuMatch.sAvaiableRect.height is zero!");
            return;
        }

        Vector3 prePos = Vector3.zero;
        Vector3 curScale = Vector3.zero;
        Vector3 curPos = Vector3.zero;

        // The first link grows out from the drag mask; each later link grows from the point before
        // it.
        Transform preTrans = m_TouchGo.transform;    //the head point of the first line
        float moveLen = 0;

        for (int i = 0; i < count; i++)
        {
            GameObject curLinkPoint = null;
            // The last position reuses the existing tail object, while every other position gets a
            // new point instance.
            if (i == count - 1)     //the last one
            {
                curLinkPoint = m_Tail;
            }
            else
            {
                curLinkPoint = Instantiate(m_LinkPointPrefab, m_LinkPointPrefab.transform.position, m_LinkPointPrefab.transform.rotation) as GameObject;

                CommonFunc.SetLayer(curLinkPoint, GameLayer.UI, true);
                curLinkPoint.transform.parent = this.transform;
            }

            curLinkPoint.transform.localPosition = GetReseptPos(vec[i], m_RootScale);
            m_LinkPointQueue.Enqueue(curLinkPoint);


            m_SpreadLinkPointQueue.Enqueue(curLinkPoint);
            OsuLink link = new OsuLink();
            curPos = GetReseptPos(vec[i], m_RootScale);
            // Measured from the previous point, or from the origin for the first one.
            float distance = Vector3.Distance(curPos, prePos);
            
            //the tail point of this line
            GameObject curLink = Instantiate(m_LinkPrefab, m_LinkPrefab.transform.position, m_LinkPrefab.transform.rotation) as GameObject;
            CommonFunc.SetLayer(curLink, GameLayer.UI, true);
            curLink.transform.parent = this.transform;

            curScale = curLink.transform.localScale;
            // Example: points at (0,0) then (100,0) give a distance of 100 and an x scale of 125.
            curScale.x = distance + m_AddLinkLength;
            curLink.transform.localScale = curScale;

            curLink.transform.localPosition = curPos;
            Vector3 dir = new Vector3(curPos.x - prePos.x, curPos.y - prePos.y, 0);

            curLink.transform.localRotation = Quaternion.FromToRotation(Vector3.right, dir);
            Vector3 rotation = curLink.transform.localEulerAngles;
            // When the rotation comes out around y, as can happen when dir points against
            // Vector3.right, the angle is moved to z so the link stays flat in the x-y plane.
            if (rotation.y != 0)
            {
                rotation.z = rotation.y;
                rotation.y = 0;
            }
            curLink.transform.localEulerAngles = rotation;

            link.m_Length = curScale.x;
            link.m_Pos = curPos;
            link.m_Trans = curLink.transform;
            link.m_PrePoint = preTrans;
            link.m_NextPoint = curLinkPoint.transform;
            

            prePos = curPos;

            m_LinkQueue.Enqueue(curLink);
            m_SpreadLinkQueue.Enqueue(link);

            preTrans = curLinkPoint.transform;

            // Sums the bare distances without m_AddLinkLength, so speeds cover only the path
            // itself.
            moveLen += distance;
        }

        //calculate the speed
        m_SpreadSpeed = moveLen / (spreadTime * 0.9f);
        // Example: moveLen 500 and spreadTime 1 give a spread speed of about 555.6; the line above
        // uses 90% of spreadTime. A moveTime of 2 gives a move speed of 250.
        m_MoveSpeed = moveLen / moveTime;
    }

    //--------------------fit resolution--------------------------//
    private Vector3 GetReseptPos(Vector2 pos,Vector3 rootScale)
    {
        // Maps a position into the 800x480 design space by dividing by the rect size times the
        // root scale. Example: width 1600, root scale 1 and pos.x 400 give x = 200. A zero rect
        // returns Vector3.zero.
        Vector3 returnPos = Vector3.zero;

        //calcaulat the pos according to the client window
        if (CSuperOsuMatch.sAvaiableRect.width != 0 && CSuperOsuMatch.sAvaiableRect.height != 0)
        {
            //cog_800X480
            returnPos.x = pos.x * (800f / (CSuperOsuMatch.sAvaiableRect.width * rootScale.x));
            returnPos.y = pos.y * (480f / (CSuperOsuMatch.sAvaiableRect.height * rootScale.y));
        }

        return returnPos;
    }

    //--------------------init the spread status--------------------//
    private void PlayBeginAni()
    {
        // Shrinks and hides every link and point, then shows only the first link; SpreadBall
        // reveals the rest in order.
        foreach(OsuLink link in m_SpreadLinkQueue)
        {
            link.Init(m_AddLinkLength);
            link.m_Trans.gameObject.SetActive(false);
        }

        foreach (GameObject link in m_SpreadLinkPointQueue)
        {
            link.SetActive(false);
        }

        m_InBeginAni = true;
        // Throws on an empty queue, for example when PrepareGameObject returned early.
        m_CurSpreadLink = m_SpreadLinkQueue.Peek();
        m_CurSpreadLink.m_Trans.gameObject.SetActive(true);
    }

    //-----------------------SPREAD THE BALL------------------------//
    private void SpreadBall(float delta)
    {
        if (m_SpreadLinkQueue.Count == 0) return;
        // Always works on the front link; SpreadBall dequeues it only when that link is full.
        m_CurLinkScale = m_CurSpreadLink.m_Trans.localScale;
        m_CurLinkScale.x += delta;

        // The clamp makes the scale land exactly on m_Length, so the Approximately check below
        // fires. The lerp below uses scale/length to place the link; with length 125 and scale
        // 62.5, it sits halfway between its ends.
        m_CurLinkScale.x = Mathf.Clamp(m_CurLinkScale.x, m_AddLinkLength, m_CurSpreadLink.m_Length);

        //scale
        m_CurSpreadLink.m_Trans.localScale = m_CurLinkScale;

        //position
        m_CurSpreadLink.m_Trans.localPosition = Vector3.Lerp(m_CurSpreadLink.m_PrePoint.localPosition,
                                                             m_CurSpreadLink.m_NextPoint.localPosition,
                                                             m_CurLinkScale.x / m_CurSpreadLink.m_Length);

        //reset scale
        if (Mathf.Approximately(m_CurLinkScale.x, m_CurSpreadLink.m_Length))
        {
            // A finished link reveals its end point and hands over to the next link; the spread
            // ends when none are left.
            m_SpreadLinkQueue.Dequeue();
            GameObject temp = m_SpreadLinkPointQueue.Dequeue();
            temp.SetActive(true);
            temp = null;
            if (m_SpreadLinkQueue.Count == 0)
            {
                m_InBeginAni = false;
            }
            else
            {
                m_CurSpreadLink = m_SpreadLinkQueue.Peek();
                m_CurSpreadLink.m_Trans.gameObject.SetActive(true);
            }
        }
    }

    //----------------SET DIR-----------------//
    private void SetDir()
    {
        // After the last link is consumed, m_CurLink and m_CurLinkPoint keep their previous
        // values.
        if (m_LinkQueue.Count == 0) return;

        m_CurLink = m_LinkQueue.Peek().transform;
        m_CurLinkPoint = m_LinkPointQueue.Peek().transform;
        // Direction from the last consumed point, or the origin at first, to the front point;
        // MoveBall moves the head along it.
        m_CurDir = m_CurLinkPoint.localPosition - m_PreLinkPointPos;
        m_CurDir = m_CurDir.normalized;

        ++m_MoveRound;
        // Each segment is ranked only on drag samples taken since it began.
        m_DragDistanceList.Clear();
        m_HasDrag = false;
    }

    //-------------when touch the head point----------------//
    public void OnPress(bool isPress)
    {
        // Presses are ignored until every link has finished spreading.
        if (m_InBeginAni) return;

        if (!isPress)
        {
            // A release only stops drag sampling; the ball keeps moving and the rank is still
            // computed per segment.
            m_bHasRelease = true;
            return;
        }

        //be sure not in time offset

        if (!IsEnd)
        {
             SetDir();
            m_bPress = true;
            m_bStartMoveBall = true;

            m_EffectTail.SetActive(true);
            m_Ring.gameObject.SetActive(false);

            //what's the time to ingnore the dragging error
            float dis = Vector3.Distance(m_CurLinkPoint.localPosition, m_PreLinkPointPos);
            // Ignore window is half the first segment's travel time. Example: a distance of 200 at
            // a speed of 250 adds 0.4 to the current Factor.
            dis *= 0.5f;
            m_IngoreDragTime = Factor + dis / m_MoveSpeed;
        }

    }

    //-------------when drag ball----------------//
    public void OnDrag(Vector2 delta)
    {
        // Drags after a fail or end do not move the mask.
        if (!IsEnd)
            OnDragBall(delta);
    }

    //---------------MOVE BALL-------------------//
    private void MoveBall(float delta)
    {
        if (m_LinkQueue.Count == 0) return;

        //the current link move forward 
        m_CurLinkScale = m_CurLink.localScale;
        // The front link shrinks by exactly the distance the head advances, so the head and the
        // link's far end stay together.
        m_CurLinkScale.x -= delta;


        m_CurLinkScale.x = Mathf.Clamp(m_CurLinkScale.x, m_AddLinkLength, float.MaxValue);
        // The head translation below divides by the root scale to turn link-scale units into the
        // head's own units.
        m_CurLink.localScale = m_CurLinkScale;

        //the head point move forward
        m_Head.Translate(m_CurDir * delta / m_RootScale.x, Space.Self);
        
        //dragging
        if (!IsEnd)
        {
            m_IngoreDrag = false;
            // The mask-to-head gap is the drag error sampled for the rank.
            m_Distance = Vector3.Distance(m_TouchGo.localPosition, m_Head.localPosition);  //node: the unit is ugui scale, and the link scale's unit is world unit
                                                                       
            //what's the time to calculate the dragging error
            if (m_MoveRound == 1)
            {
                // Only the first segment has the grace window set by OnPress.
                if (Factor <= m_IngoreDragTime)
                {
                    m_IngoreDrag = true;
                }
            }

            if (!m_IngoreDrag)
            {
                if (!m_bHasRelease)
                {
                    // Samples stop once the finger is lifted, so the rank uses only earlier
                    // frames.
                    m_DragDistanceList.Add(m_Distance);
                }
            }
        }

        // A link at its minimum scale means the head reached that segment's point.
        if (Mathf.Approximately(m_CurLinkScale.x, m_AddLinkLength))
        {
            //be sure not timeoffset
            if (!IsEnd)
                OnCalcResult();

            m_CurLink.gameObject.SetActive(false);
            // The consumed point becomes the origin for the next direction, so it must be set
            // before SetDir.
            m_PreLinkPointPos = m_CurLinkPoint.localPosition;
            m_LinkQueue.Dequeue();

            GameObject curPoint = m_LinkPointQueue.Dequeue();       //remove the current point
            curPoint.SetActive(false);
            curPoint = null;

            SetDir();
        }

        if (m_LinkQueue.Count == 0)
        {
            // With every link consumed, the ball and the mask are hidden and movement stops.
            m_Head.gameObject.SetActive(false);
            m_TouchGo.gameObject.SetActive(false);
            m_bStartMoveBall = false;
        }
    }

    #region ::On_Button_Release_And_Calc

    void OnCalcResult()
    {
        // Ranks the segment that just finished.
        BeatResultRank rank = CalcSliderRank();

		if (m_MatchAni != null)
        {
            //not show health effect if Miss
            if (rank != BeatResultRank.Miss)
            {
                m_EffectLastPoint.SetActive(false);
                // Turning the effect off and then on restarts it at the reached point.
                m_EffectLastPoint.SetActive(true);
                m_EffectPoint.SetActive(false);

                m_Ring.gameObject.SetActive(false);

                m_EffectLastPoint.transform.localPosition = m_CurLinkPoint.localPosition;

                // The last argument is true only when the segment being finished is the final
                // link.
                m_MatchAni.OnOperatorEnd(m_CurLink.gameObject, Operator, rank, m_LinkQueue.Count == 1);
            }
            else
            {
                // A Miss on any segment fails the whole slider.
                FailAndGray();
            }

        }
    }

    void OnDragBall(Vector2 delta)
    {
        m_HasDrag = true;
        m_TouchGoPos = m_TouchGo.localPosition;
        // Touch deltas are scaled by the UI root scale before they move the mask.
        m_TouchGoPos.x += delta.x * m_UIRootScale;
        m_TouchGoPos.y += delta.y * m_UIRootScale;
        m_TouchGo.localPosition = m_TouchGoPos;
        
    }

    BeatResultRank CalcSliderRank()
    {
        //if m_MoveRound==1 and press no point to drag,then set rank as Miss
        BeatResultRank rank = BeatResultRank.Miss;
        // With no drag at all, the rank stays Miss. If drags happened but no sample was kept, the
        // average is 0/0 = NaN, every comparison fails, and the rank is Miss.
        if(m_HasDrag == true)
        {
            //calculate the average distance
            float ave = 0;
            for (int i = 0; i < m_DragDistanceList.Count;i++ )
            {
                ave += m_DragDistanceList[i];
            }
            m_Distance = ave / m_DragDistanceList.Count;

            // Measures the average gap in ball heights. Example: an average of 100 gives 1.25,
            // which is Cool. At 2.0 or more, the rank is Miss.
            float lastTime = m_Distance / 80.0f;       //the height of the ball is 80
            if (lastTime < 1)
            {
                rank = BeatResultRank.Perfect;
            }
            else if (lastTime < 1.3f)
            {
                rank = BeatResultRank.Cool;
            }
            else if (lastTime < 1.6f)
            {
                rank = BeatResultRank.Good;
            }
            else if (lastTime < 2.0f)
            {
                rank = BeatResultRank.Bad;
            }
        }
        
        return rank;
    }

    #endregion

    //------------------FAIL--------------//
    void FailAndGray()
    {
        // Runs once: IsEnd blocks repeat calls from the timeout branch and from Miss ranks.
        if (IsEnd) return;
        IsEnd = true;
        m_bHasFail = true;

        if (m_MatchAni != null)
        {
            m_MatchAni.OnOperatorEnd(this.gameObject, Operator, BeatResultRank.Miss, true);
            
        }

        // Switches every unconsumed point and link to its grayed sprite.
        foreach (GameObject link in m_LinkPointQueue)
        {
            UISprite sprite;
            sprite = link.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "ltap_3_a";
            }
        }

        foreach (GameObject link in m_LinkQueue)
        {
            UISprite sprite;
            sprite = link.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = "ltap_4_a";
            }
        }

        m_SpriteHead.spriteName = "ltap_a";
        m_SpriteTail.spriteName = "ltap_2_a";

        // Hiding the mask stops drag input from showing, while MoveBall still carries the ball to
        // the end.
        m_TouchGo.gameObject.SetActive(false);
        m_BallEffect.SetActive(false);
        m_Ring.gameObject.SetActive(false);
        
    }
}
