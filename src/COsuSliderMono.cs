/*
 * Runs a drawn slider's timing: a head moves along the operator's curve for one Factor unit, and
 * the note ends as Perfect if it was pressed, or as failed otherwise. OnPress records when the
 * press happened. GetThreshold chooses the start of the slide from that value or from RingTime.
 * OnUpdate moves m_head using COsuOperatorSlide.GetSliderLerp. ReInitOsuOp clears the press state
 * and turns the object on again.
 */
using UnityEngine;

public class COsuSliderMono : COsuOpBaseMono
{
    /// <summary>
    /// мӻķ״ͼƬ
    /// </summary>
    [SerializeField]
    private MeshFilter m_BodyMeshFilter;
    /// <summary>
    /// ͷķ״ͼƬ
    /// </summary>
    [SerializeField]
    private MeshFilter m_ArrowMeshFilter;
    /// <summary>
    /// ڻǰͷ
    /// </summary>
    [SerializeField]
    private GameObject m_head;
    /// <summary>
    /// ίչʾͷ
    /// </summary>
    [SerializeField]
    private GameObject m_Arrows;
    /// <summary>
    /// ͷ
    /// </summary>
    #region
    public GameObject Arrows
    {
        get { return m_Arrows; }
        set { m_Arrows = value; }
    }

    /// <summary>
    /// ͷ״
    /// </summary>
    public MeshFilter ArrowMeshFilter
    {
        get { return m_ArrowMeshFilter; }
        set { m_ArrowMeshFilter = value; }
    }

    /// <summary>
    /// ״
    /// </summary>
    public MeshFilter BodyMeshFilter
    {
        get { return m_BodyMeshFilter; }
        set { m_BodyMeshFilter = value; }
    }
    #endregion

    /// <summary>
    /// ʱ״µʱ䳤ѹʾʱ䳤ѹʱС״ʱ䳤ѹʾ״ʱ
    /// </summary>
    private float m_PressThreshold;
    // ѹʱ.
    private float m_PressDuration;

    /// <summary>
    /// ѹ
    /// </summary>
    private bool m_bPress;

    //ٶΪʱ1
    private float m_fSlideTime = 1;
    //ȡѹ״ǰڸߵʱ
    private float GetThreshold()
    {
        // The slide start is the press Factor once pressed and RingTime before, but never later
        // than RingTime. With RingTime 1.0, a press at 0.8 starts the slide at 0.8, while a press
        // at 1.2 still starts it at 1.0.
        float fThreshold = 0;
        if (m_bPress)
        {
            fThreshold = m_PressThreshold;
        }
        else
        {
            fThreshold = RingTime;
        }

        //״̴ڷͼС״̶̷
        if (m_PressThreshold > RingTime)
        {
            fThreshold = RingTime;
        }
        return fThreshold;
    }


    /// <summary>
    /// ÿ֡.0()
    /// </summary>
    public override void  OnUpdate()
    { 
        // The slide window runs from the threshold to the threshold plus m_fSlideTime. Before it
        // the head stays put, and after it the note ends.
        if (!IsEnd)
        {
            //ȡѹ״ǰڸߵʱ
            float fThreshold = GetThreshold();
            //ʱû
            if (Factor <= fThreshold + m_fSlideTime)
            {
                // Factor at or below the threshold leaves the head where it is.
                if (Factor > fThreshold)
                {
                    //ʱڣʼλ
                    COsuOperatorSlide op = (COsuOperatorSlide)Operator;
                    // With threshold 0.8 and Factor 1.3, time = 0.5, which puts the head halfway
                    // along the sampled curve.
                    float time = (Factor - fThreshold)/m_fSlideTime;
                    Vector2 tmpPoint = op.GetSliderLerp(time);

                    // Only x and y come from the curve, so the head keeps its own z.
                    Vector3 tmpHeadPos = m_head.transform.localPosition;
                    tmpHeadPos.x = tmpPoint.x;
                    tmpHeadPos.y = tmpPoint.y;
                    m_head.transform.localPosition = tmpHeadPos;
                }
            }
            else //timeGetFactor()ֵsliderϾڻŻᴦ
            {
                // A pressed slider that reached its end is Perfect; one never pressed is failed.
                if (m_bPress)
                    OnEnd(PrideLor.Client.Common.BeatResultRank.Perfect);
                else
                    OnFailed();
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        //Ļûе¼
        UICamera.MouseOrTouch mouse = UICamera.currentTouch;
        // Drag time builds up only on frames where the current touch is over this object.
        if (mouse.current == this.gameObject)
        {
            m_PressDuration += Time.deltaTime;
        }
    }

    //оԵ̬ԭ͹ͨͬ첽ѯɷصĲͨͬĹʽе¼Ҳƽ
    //ǰ˴FSMصϣͨͬĿͨҪִ̾пͬ߼㲻FSM෢¼Զ⡹
    //ǰ˴˫ηص
    void OnPress(bool isPressed)
    {
        // A press after the note has ended, or a release event, does not change the press state.
        if (!IsEnd && isPressed)
        {
            //1ûѹ״
            m_bPress = true;
            //2¼ѹʵʱڸߵʱ
            m_PressThreshold = Factor;
            //3私
            if (m_particle != null)
            {
                m_particle.Play();
            }
        }
    }




    /// <summary>
    /// ʼ飬Ч
    /// </summary>
    /// <param name="bCrazy"></param>
    /// <param name="foffset"></param>
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        //mono
        m_bPress = false;
        // The threshold goes back to 0 so that GetThreshold falls back to RingTime until the next
        // press. The object is turned on again because PrepareGameObject in COsuOperatorSlide
        // leaves its slider object inactive.
        m_PressThreshold = 0;
        //²
        this.gameObject.SetActive(true);
        base.ReInitOsuOp(bCrazy, foffset);
    }

}
