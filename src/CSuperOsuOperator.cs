/*
 * Describes each operator read from stage data: its type, position in the 512 by 384 space, start
 * time, index and round. Subclasses add per-type data such as slide direction, hold countdown,
 * round-tag duration and broken-slide notes. InitGameObject converts the stored position into
 * world space using the static rect that CSuperOsuMatch sets during match preparation, and the
 * subclasses then configure their own components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class CSuperOsuOperator
{
    private ESUPEROSU_OPERATOR_TYPE m_OpType;
    // ball is key or not
    private bool m_IsKeyBall;
    private Vector2 m_Position;
    private float m_BeginTime;
	private int m_nIndex;
	/// <summary>
	/// The round defaults to 1 until stage data sets it.
	/// </summary>
	private int m_Round = 1;
    
    public CSuperOsuOperator(ESUPEROSU_OPERATOR_TYPE type)
    {
        m_OpType = type;
    }

    public ESUPEROSU_OPERATOR_TYPE OpType
    {
        get { return m_OpType; }
    }

    public Vector2 Position
    {
        get { return m_Position; }
        set { m_Position = value; }
    }

    public float BeginTime
    {
        get { return m_BeginTime; }
        set { m_BeginTime = value; }
    }

	public int Index
    {
        get { return m_nIndex; }
        set { m_nIndex = value; }
    }

    public bool IsKeyBall
    {
        get { return m_IsKeyBall; }
        set { m_IsKeyBall = value; }
    } 

	public int Round
    {
        get { return m_Round; }
        set { m_Round = value; }
    }

    /// <summary>
    /// Maps stage coordinates into sAvaiableRect. For example, an x of 256 lands halfway across the
    /// rect width, and y is subtracted from the top edge. Each index step moves z by 0.1, so
    /// overlapping operators get different depths.
    /// </summary>
    public virtual void InitGameObject(GameObject go)
    {
        Vector3 vPos = new Vector3(0, 0, -18+m_nIndex*0.1f);
        vPos.x = Position.x / CSuperOsuMatch.sXMax * CSuperOsuMatch.sAvaiableRect.width + CSuperOsuMatch.sAvaiableRect.x;
        vPos.y = CSuperOsuMatch.sAvaiableRect.y - Position.y / CSuperOsuMatch.sYMax * CSuperOsuMatch.sAvaiableRect.height;
        go.transform.position = vPos;
        go.transform.localScale = Vector3.one;
    }
}

/// <summary>
/// click operator.
/// </summary>
public class CSuperOsuOperatorClick : CSuperOsuOperator
{
    public CSuperOsuOperatorClick()
        : base(ESUPEROSU_OPERATOR_TYPE.CLICK)
    {
    }
}


/// <summary>
/// short slider operator.
/// </summary>
public class CSuperOsuOperatorShortSlide : CSuperOsuOperator
{
    private SUPEROSU_DIRECTION m_Dir;
    public CSuperOsuOperatorShortSlide()
        : base(ESUPEROSU_OPERATOR_TYPE.SHORTSLIDE)
    {
    }

    public SUPEROSU_DIRECTION Direction
    {
        get { return m_Dir; }
        set { m_Dir = value; }
    }

    /// <summary>
    /// Rotates the arrow child 45 degrees per direction value starting from 90. For example,
    /// direction 2 gives a z rotation of 0, and direction 0 gives 90.
    /// </summary>
    public override void InitGameObject(GameObject go)
    {
        base.InitGameObject(go);

        // Assumes the prefab has a CSuperOsuShortSliderMono; the result is not checked for null.
        CSuperOsuShortSliderMono mono = go.GetComponent<CSuperOsuShortSliderMono>();
        Quaternion quaternion = mono.ArrownObj.transform.rotation;
        Vector3 EulerAngles = Vector3.one;
        EulerAngles.z = 90 - (byte)Direction * 45;
        quaternion.eulerAngles = EulerAngles;
        mono.ArrownObj.transform.rotation = quaternion;
    }
}

/// <summary>
/// roundtag operator.
/// </summary>
public class CSuperOsuOperatorRoundTag : CSuperOsuOperator
{
    /// <summary>
    /// The end of a round is BeginTime plus m_Duration; CSuperOsuMatch schedules the next-round
    /// countdown and the show-time end from that point.
    /// </summary>
    public float m_Duration;
    public int m_nRound;
    public bool m_bShowTime;
    public CSuperOsuOperatorRoundTag()
        : base(ESUPEROSU_OPERATOR_TYPE.ROUNDTAG)
    {
    }
}

/// <summary>
/// long press operator.
/// </summary>
public class CSuperOsuOperatorLongPress : CSuperOsuOperator
{
    private float m_fIntervalTime;
    private float m_fCountDownTime;
    
    public CSuperOsuOperatorLongPress()
        : base(ESUPEROSU_OPERATOR_TYPE.LONGPRESS)
    {
    }
    
    public float IntervalTime
    {
        get { return m_fIntervalTime; }
        set { m_fIntervalTime = value; }
    }
    
    public float CountDownTime
    {
        get{ return m_fCountDownTime; }
        set{ m_fCountDownTime = value; }
    }
    
    /// <summary>
    /// Places the object, then hands the hold countdown to the prefab's long-press component.
    /// </summary>
    public override void InitGameObject(GameObject go)
    {
        base.InitGameObject(go);
        CSuperOsuLongPressMono mono = go.GetComponent<CSuperOsuLongPressMono>();
        mono.CountDownTime = CountDownTime;
    }
}

/// <summary>
/// broken slider operator.
/// </summary>
public class CSuperOsuOperatorBrokenSlider : CSuperOsuOperator
{
    GameObject m_go;
	private float m_Length;
	private float m_MoveTime;
	private float m_SpreadTime;
    private List<Vector2> m_noteList = new List<Vector2>();
    public CSuperOsuOperatorBrokenSlider()
        : base(ESUPEROSU_OPERATOR_TYPE.BROKENSLIDE)
    {
    }

	public float Length
    {
        get { return m_Length; }
        set { m_Length = value; }
    }

	public float MoveTime
    {
        get { return m_MoveTime; }
        set { m_MoveTime = value; }
    }
	
	public float SpreadTime
    {
        get { return m_SpreadTime; }
        set { m_SpreadTime = value; }
    }
	
    public GameObject gameObject
    {
        get { return m_go; }
        set { m_go = value; }
    }
    /// <summary>
    /// Duplicate points are dropped, so each point appears in the list only once.
    /// </summary>
    public void AddNote(Vector2 v)
    {
        if (!ExistNote(v))
        {
            m_noteList.Add(v);
        }
    }
    private bool ExistNote(Vector2 v)
    {
        // Coordinates are compared for exact float equality, so points that differ only slightly
        // are both kept.
        for (int i = 0; i < m_noteList.Count; i++)
        {
            if (m_noteList[i].x == v.x)
            {
                if (m_noteList[i].y == v.y)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps the object, passes it the note path and timings, and hides it until the timeline shows
    /// it. If the component is missing, only an error is logged, but the object is still stored.
    /// </summary>
    public void PrepareGameObject(GameObject go, float uiRootScale)
    {
        m_go = go;
        CSuperOsuBrokenSliderMono mono = go.GetComponent<CSuperOsuBrokenSliderMono>();
        if (mono != null)
        {
            mono.PrepareGameObject(m_noteList, uiRootScale, m_MoveTime, m_SpreadTime);
            m_go.SetActive(false);
        }
        else
        {
            Debug.LogError("CSuperOsuOperatorBrokenSlider PrepareGameObject Failed, Component CSuperOsuBrokenSliderMono is loss!");
        }
    }
}
