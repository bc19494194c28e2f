/*
 * Turns roughly horizontal touch drags over scene colliders into a scrolling window of level
 * items. It also turns a set of look-at transforms to follow either that scroll or the rotating
 * camera's tilt. Init labels the items with consecutive ids. Drags feed a clamped progress value
 * through SetOffset to every item, and releasing hands the rest of the motion to the items. The
 * first item's FinishAni call re-enables dragging and reports whether the current level lies
 * outside the visible window. ReturnCurLevel repeats such animations, chained through FinishAni,
 * until the first item's id equals the current level.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class FairyOperation : MonoBehaviour 
{
    #region Serialized Fields

    [SerializeField]
    private FairyRotateCamera m_RotateCamera;

    [SerializeField]
    private FairyLevelItem[] m_LevelItems;

    /// <summary>
    /// Tolerance in degrees used twice in OnDrag: the move must be this close to horizontal, and
    /// this close to perpendicular to the press point's direction from the origin.
    /// </summary>
    [SerializeField]
    private float m_AllowableDegree = 20;
    
    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private Vector2[] m_NumUVOffsets;

    [SerializeField]
    private float[] m_NumWidths;

    [SerializeField]
    private float m_PlayTime;

    [SerializeField]
    private float m_DragScale;

    /// <summary>
    /// With progress at rest, a forward drag can raise it only to about this value, and a reverse
    /// drag can lower it only to about one minus it.
    /// </summary>
    [SerializeField]
    private float m_PersentMax;

    [SerializeField]
    private float m_SpringSpeed;

    [SerializeField]
    private float m_ReturnCurLevelTime;

    /// <summary>
    /// Euler rotations indexed alongside m_TransLookAts. Update blends neighbouring entries while
    /// scrolling, and blends from identity to each entry while the camera tilts.
    /// </summary>
    [SerializeField]
    private Vector3[] m_RotationSide;

    [SerializeField]
    private Transform[] m_TransLookAts;
    #endregion Serialized Fields

    #region Fields

    private int m_CurLevelId;
    private int m_MaxLevelId;
    private Vector3 m_TouchScrPos = Vector3.zero;
    private Vector3 m_CurWorldPos = Vector3.zero;
    private Vector3 m_LastWorldPos = Vector3.zero;
    private Vector3 m_FirstWorldPos = Vector3.zero;
    private bool m_IsMoving;
    private bool m_IsReversing;
    /// <summary>
    /// Starts false, so drags and releases do nothing until FinishAni is called for the first item.
    /// </summary>
    private bool m_CanDrag;
    /// <summary>
    /// True while ReturnCurLevel is chaining animations. It blocks dragging and makes FinishAni
    /// call ReturnCurLevel again.
    /// </summary>
    private bool m_IsReturning;
    /// <summary>
    /// Scroll progress in 0..1 shared with every item. FinishAni resets it to 1, and SetOffset
    /// wraps it at either end.
    /// </summary>
    private float m_AniPersent;
    /// <summary>
    /// Last successful hit, which GetTouchWorldPos returns again when a ray misses.
    /// </summary>
    private RaycastHit m_Hit;

    private Callback<int> m_OnClickLevel;
    private Callback<bool> m_OnShowReturn;
    #endregion Fields

    #region Constructor

    #endregion Constructor

    #region Properties

    public int CurLevelId
    {
        get { return m_CurLevelId; }
    }

    public Vector2[] NumUVOffsets
    {
        get { return m_NumUVOffsets; }
    }

    public float[] NumWidths
    {
        get { return m_NumWidths; }
    }

    public float AniPlayTime
    {
        get { return m_PlayTime; }
    }

    public int MaxLevelId
    {
        get { return m_MaxLevelId; }
    }

    public Callback<int> OnClickLevel
    {
        get { return m_OnClickLevel; }
    }

    #endregion Properties

    #region MonoBehaviour Callback

    /// <summary>
    /// While scrolling outside top view, look-at i blends from side i+1 at progress 0 to side i at
    /// progress 1. Otherwise each look-at tilts from identity toward its own side by the camera's
    /// vertical progress, so 0.5 gives half its rotation.
    /// </summary>
    void Update()
    {
        if (m_RotateCamera != null)
        {
            if (m_RotateCamera.IsVerticalMoving || m_IsMoving)
            {
                Transform trans = null;
                float progress = 0;
                if (m_IsMoving && !m_RotateCamera.IsTopView)
                {
                    progress = GetProgress();
                    for (int i = 0; i < m_LevelItems.Length - 1 && i < m_TransLookAts.Length - 1; i++)
                    {
                        trans = m_TransLookAts[i];
                        if (trans != null)
                        {
                            Quaternion orientationx = Quaternion.Euler(m_RotationSide[i]) ;
                            Quaternion orientationy =  Quaternion.Euler(m_RotationSide[i + 1]) ;
                            trans.localRotation = Quaternion.Lerp(orientationy, orientationx, progress);
                        }
                    }
                }
                else
                {
                    progress = m_RotateCamera.GetVerticalProgress();
                    for (int i = 0; i < m_RotationSide.Length && i < m_TransLookAts.Length; i++)
                    {
                        trans = m_TransLookAts[i];
                        if (trans != null)
                        {
                            trans.localRotation = Quaternion.Lerp(Quaternion.identity, Quaternion.Euler(m_RotationSide[i]), progress);
                        }
                    }
                }
            }
            
        }
    }

    #endregion MonoBehaviour Callback

    #region Callback

    private void OnPress(bool isPress)
    {
        if(isPress)
        {
            m_FirstWorldPos = GetTouchWorldPos();
            m_LastWorldPos = m_FirstWorldPos;
        }
        else
        {
            m_FirstWorldPos = Vector3.zero;

            //release while  dragging
            if (m_CanDrag)
            {
                PlayRemainAni();
            }
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (m_CanDrag && !m_IsReturning)
        {
            m_CurWorldPos = GetTouchWorldPos();
            Vector3 moveVector = m_CurWorldPos - m_LastWorldPos;

            //angle  is  the  aiming  angle vertical to world up
            float angle = Vector3.Angle(moveVector, Vector3.up);

            // With a tolerance of 20, a move at 75 degrees from up is accepted and one at 60 is
            // ignored.
            if(Mathf.Abs(angle - 90) < m_AllowableDegree)
            {
                moveVector.y = 0;
                m_FirstWorldPos.y =  0;
                // The sign of this y gives the turning direction around world up relative to the
                // press point. A press at (1,0,0) and a move of (0,0,0.1) give -0.1, so that drag
                // lowers the progress.
                float offset = Vector3.Cross(m_FirstWorldPos, moveVector).y;

                //verfiy 
                angle = Vector3.Angle(m_FirstWorldPos, moveVector);

                // This check rejects moves pointing toward or away from the origin, and the zeroed
                // press y stays zeroed for the rest of this drag.
                if (Mathf.Abs(angle - 90) < m_AllowableDegree)
                {
                    m_IsMoving = true;
                    SetOffset(offset * m_DragScale);
                }
            }

            //update  
            m_LastWorldPos = m_CurWorldPos;
        }
    }
    #endregion Callback

    #region Public Methods and Callback

    /// <summary>
    /// Item i gets id startId + i, so startId 5 with three items gives ids 5, 6 and 7.
    /// </summary>
    public void Init(int startId,int maxLevelId, Callback<int> onClickLevel, Callback<bool> onShowReturn)
    {
        m_CurLevelId = startId;
        m_MaxLevelId = maxLevelId;

        int count = m_LevelItems.Length;
        FairyLevelItem item = null;

        for (byte i = 0; i < count; i++)
        {
            item = m_LevelItems[i];
            if(item != null)
            {
                // item  is  zero  based  and  start  from  near  view;
                item.CurLevelId = i + startId;
            }
        }

        m_OnShowReturn = onShowReturn;
        m_OnClickLevel = onClickLevel;
    }

    /// <summary>
    /// The return callback is skipped here while a return is running, because FinishAni and
    /// ReturnCurLevel report it then.
    /// </summary>
    public void Refresh(int levelId)
    {
        m_CurLevelId = levelId;

        FairyLevelItem item;

        if (m_LevelItems != null)
        {
            for(int i = 0; i < m_LevelItems.Length; i++)
            {
                item = m_LevelItems[i];
                if(item != null)
                {
                    item.RefreshEffect();
                }
            }

            //check  weather need  return 
            if(m_OnShowReturn != null && !m_IsReturning)
            {
                item = GetFirstItem();
                if (item != null)
                {
                    // The window covers as many ids as there are items, starting at the first
                    // item's id. With first id 5 and three items it covers 5 to 7, so a current
                    // level of 4 or 8 shows the return control.
                    if (m_CurLevelId < item.CurLevelId || m_CurLevelId >= item.CurLevelId + m_LevelItems.Length)
                    {
                        m_OnShowReturn(true);
                    }
                    else
                    {
                        m_OnShowReturn(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only for the first item, so a finished scroll is handled once even though every item
    /// animates. It uses the same window test as Refresh.
    /// </summary>
    public void FinishAni(FairyLevelItem item)
    {
        if (item != null && item == GetFirstItem())
        {
            m_IsMoving = false;
            m_CanDrag = true;
            m_AniPersent = 1;

            if (m_IsReturning)
            {
                ReturnCurLevel();
            }
            else if (m_CurLevelId < item.CurLevelId || m_CurLevelId >= item.CurLevelId + m_LevelItems.Length)
            {
                if(m_OnShowReturn != null)
                {
                    m_OnShowReturn(true);
                }
            }
            else
            {
                if (m_OnShowReturn != null)
                {
                    m_OnShowReturn(false);
                }
            }
        }
    }

    /// <summary>
    /// Each animation started here ends in FinishAni, which calls back until the first item's id
    /// matches. The matching call then clears the returning state and hides the return control.
    /// </summary>
    public void ReturnCurLevel()
    {
        FairyLevelItem item = GetFirstItem();

        if (item != null)
        {
            int startId = item.CurLevelId;
            if (m_CurLevelId == item.CurLevelId)
            {
                if(m_OnShowReturn != null)
                {
                    m_OnShowReturn(false);
                }
                m_IsReturning = false;
            }
            else // | m_CurLevelId != firstItem.CurLevelId
            {
                m_IsReturning = true;

                int leftDistance = m_CurLevelId - startId;
                // The equal case was handled above, so the distance here is never zero. The base
                // speed is scaled by log10 of ten times the distance and signed by direction: a
                // distance of 1 keeps it, 10 doubles it, and -10 gives minus twice it.
                float speed = m_PlayTime / m_ReturnCurLevelTime;

                if (leftDistance > 0)
                {
                    speed *= Mathf.Log10(leftDistance * 10);   
                }
                else if (leftDistance < 0)
                {
                    speed *= -Mathf.Log10(-leftDistance * 10);
                }

                // Negative speeds start the items from progress 1 and positive ones from 0.
                float progress = 0f;
                if(speed < 0)
                {
                    progress = 1;
                }

                for (byte i = 0; i < m_LevelItems.Length; i++)
                {
                    if (m_LevelItems[i] != null)
                    {
                        m_LevelItems[i].PlayRemainAni(progress, speed);
                    }
                }

            }
        }
    }

    #endregion Public Methods and Callback

    #region Private Methods
    /// <summary>
    /// Casts from the first touch through m_Camera. On a miss it logs an error and returns the
    /// previous hit point, or the default zero point if nothing was hit yet.
    /// </summary>
    private Vector3 GetTouchWorldPos()
    {
        m_TouchScrPos = Input.touches[0].position;
        RaycastHit hit;
        if (!Physics.Raycast(m_Camera.ScreenPointToRay(m_TouchScrPos), out hit))
        {
            Debug.LogError("FairyScene.GetTouchWorldPos ray doesn't intersect any collider");
        }
        else
        {
            m_Hit = hit;
        }

        return m_Hit.point;
    }

    private FairyLevelItem GetFirstItem()
    {
        FairyLevelItem item = null;
        if (m_LevelItems != null && m_LevelItems.Length > 0)
        {
            item = m_LevelItems[0];
        }

        return item;
    }

    /// <summary>
    /// A zero offset does nothing. A forward offset from progress 1 wraps it to 0 and flags
    /// forceToEnd, and a reverse offset from 0 wraps it to 1 and flags forceToStart. With
    /// m_PersentMax 0.3, forward offsets stop once progress sits between 0.3 and 0.5. Progress
    /// above 0.5 still accepts them, so a reverse drag can be undone by dragging forward again.
    /// </summary>
    private void SetOffset(float offset)
    {
        bool forceToEnd = false;
        bool forceToStart = false;

        if (offset > 0)
        {
            if (m_AniPersent < m_PersentMax || m_AniPersent > 0.5f)
            {
                m_IsReversing = false;
                if (m_AniPersent == 1f)
                {
                    forceToEnd = true;
                    m_AniPersent = 0f;
                }
                m_AniPersent += offset;
            }
            else
            {
                return;
            }
        }
        else if (offset < 0)
        {
            if (m_AniPersent > 1 - m_PersentMax || m_AniPersent < 0.5f)
            {
                m_IsReversing = true;
                if (m_AniPersent == 0)
                {
                    forceToStart = true;
                    m_AniPersent = 1f;
                }
                m_AniPersent += offset;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        m_AniPersent = Mathf.Clamp01(m_AniPersent);

        for (byte i = 0; i < m_LevelItems.Length; i++)
        {
            if (m_LevelItems[i] != null)
            {
                m_LevelItems[i].SetProgress(forceToEnd, forceToStart, m_AniPersent);
            }
        }
    }

    /// <summary>
    /// Forward runs at 1 and reverse at -1, except at the ends. Reversing with a first id of 1 or
    /// less uses m_SpringSpeed. Moving forward when the first id exceeds MaxLevelId - count + 1
    /// uses -m_SpringSpeed: with MaxLevelId 10 and three items the limit is 8, so a first id of 9
    /// runs in reverse.
    /// </summary>
    private void PlayRemainAni()
    {
        int count = m_LevelItems.Length;
        FairyLevelItem firstItem = GetFirstItem();
        if(firstItem != null)
        {
            float speed = 1f;

            if (m_IsReversing)
            {
                speed = -1f;
                //if the first item is the second data, we slow the speed
                if (firstItem.CurLevelId <= 1)
                {
                    speed = m_SpringSpeed;
                }
            }
            else if (firstItem.CurLevelId > MaxLevelId - count + 1)
            {
                speed = -m_SpringSpeed;
            }

            for (byte i = 0; i < count; i++)
            {
                if(m_LevelItems[i] != null)
                {
                    m_LevelItems[i].PlayRemainAni(m_AniPersent,speed);
                }
            }

            m_CanDrag = false;
        }
    }

    private float GetProgress()
    {
        float result = 0;
        FairyLevelItem firstItem = GetFirstItem();
        if (firstItem != null)
        {
            result = firstItem.GetProgress();
        }

        return result;
    }

    #endregion Private Methods
}
