/*
 * Timed name card: it shows a role's head icon and name with a particle sweep and scale tweens,
 * then hides itself after m_nDisableTime. It is shown and hidden by moving it rather than by
 * deactivating it.
 */
using UnityEngine;

public class CatWalkPKUI_RuntimeNameCard : MonoBehaviour {

    [SerializeField]
    private GameObject m_ObjEnable;
    [SerializeField]
    private HeadIconTexture m_HeadIcon;
    [SerializeField]
    private UILabel m_txtName;
    [SerializeField]
    private ParticleSystem m_psStar;
    [SerializeField]
    private TweenScale m_HeadIconScale;
    [SerializeField]
    private TweenScale m_txtNameScale;
    [SerializeField]
    private TweenPosition m_psTweenPos;
    [SerializeField]
    private float m_nDisableTime;

    private bool m_isPlaying;
    private float m_nCurTime;

    /// <summary>
    /// Where the card sits while visible; Stop moves it 3600 units along x and y from here.
    /// </summary>
    private Vector3 m_v3ViewPos = Vector3.zero;

    private void Start()
    {
        Stop();
    }

    public void PerpareNameCard(uint nRoleID, bool isBoy, string strName)
    {
        m_HeadIcon.InitHeadIcon(nRoleID, isBoy);
        m_txtName.text = strName;
        // The particle tween runs from 0 to the printed name width times the label's x scale. A
        // 100-wide name at scale 2 gives 200.
        float txtNameLenth = m_txtName.font.CalculatePrintedSize(strName, false, UIFont.SymbolStyle.Uncolored).x * m_txtName.transform.localScale.x;
        m_psTweenPos.from = Vector3.zero;
        m_psTweenPos.to = new Vector3(txtNameLenth, 0, 0);

        // Preparing only sets up the content; Play must be called to show the card.
        Stop();
    }

    public void Play()
    {
        m_isPlaying = true;
        m_nCurTime = 0;
        // Stopping before playing restarts the particles from the beginning.
        m_psStar.Stop();
        m_psStar.Play();
        m_HeadIconScale.Reset();
        m_HeadIconScale.Play(true);
        m_txtNameScale.Reset();
        m_txtNameScale.Play(true);
        m_psTweenPos.Reset();
        m_psTweenPos.Play(true);

        m_ObjEnable.transform.localPosition = m_v3ViewPos;
    }

    public void Stop()
    {
        m_isPlaying = false;
        m_nCurTime = 0;
        m_psStar.Stop();

        m_ObjEnable.transform.localPosition = m_v3ViewPos + new Vector3(3600, 3600, 0);
    }

    private void Update()
    {
        if(!m_isPlaying)
        {
            return;
        }

        // The time check runs before the increment, so the card hides on the first frame after the
        // elapsed time passes m_nDisableTime.
        if(m_nCurTime > m_nDisableTime)
        {
            Stop();
        }

        m_nCurTime += Time.deltaTime;
    }
}
